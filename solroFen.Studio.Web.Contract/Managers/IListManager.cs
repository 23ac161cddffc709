/*
 * Edits list views in a workflow. A list gets a title, a bound domain class, a mode, a sort
 * attribute and direction, and a filter file. Columns are created in bulk from attributes, then
 * renamed, bound to an attribute or a colour attribute, made searchable, reordered or deleted.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface IListManager
{
    List CreateList(Workflow workflow, Point position);

    void SetTitle(List list, string value);

    void SetClass(List list, DomainClass binding);

    void SetMode(List list, ListMode mode);

    void SetSortDirection(List list, SortDirection sortDirection);

    void SetSortAttribute(List list, DomainAttribute attribute);

    void SetFilterFile(List list, string value);

    void DeleteList(List list);

    IEnumerable<Column> CreateColumns(List list, IEnumerable<ComplexAttribute> attributes);

    void RenameColumn(Column column, string text);

    void SetAttribute(Column column, ComplexAttribute referencedItem);

    void SetColorAttribute(Column column, ComplexAttribute attribute);

    void SetIsSearchable(Column column, bool isSearchable);

    /// <summary>
    /// Column moves stay within one list, by old and new index, unlike form field moves, which can
    /// change section.
    /// </summary>
    void MoveColumn(List list, int oldIndex, int newIndex);

    void DeleteColumn(Column column);
}
