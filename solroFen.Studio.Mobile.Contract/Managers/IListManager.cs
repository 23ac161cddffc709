/*
 * Declares the editing operations for a list item of a mobile workflow: placing it on a workflow
 * canvas and deleting it, binding it to a domain class, and setting its display options. It also
 * maintains the ordered color accent cases and the checkbox and label parts of its template. Each
 * setter takes the object it changes as its first argument and returns nothing.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IListManager
{
    // Creation and deletion
    List CreateList(Workflow workflow, Point position);
    void DeleteList(List list);

    // List
    void SetClass(List list, DomainClass binding);
    void SetOrderBy(List list, string orderBy);
    void SetSearchEnabled(List list, bool enabled);
    void SetMode(List list, ListMode mode);
    void SetTemplateType(List list, ListTemplateType template);
    void SetImageType(List list, ImageType imageType);
    void SetTemplateIcon(List list, FontAwesomeIcon icon);
    /// <summary>
    /// Alongside this attribute, the list holds ordered color accent cases, and the methods below
    /// give each of them a value string and a color.
    /// </summary>
    void SetColorAccentAttribute(List list, ComplexAttribute attribute);

    // ColorAccentCases
    TemplateColorAccentCase CreateColorAccentCase(List list);
    /// <summary>
    /// Takes positions rather than the case itself, so callers work with indexes into the list's
    /// ordered cases.
    /// </summary>
    void MoveColorAccentCase(List list, int oldIndex, int newIndex);
    void RemoveColorAccentCase(List list, TemplateColorAccentCase colorAccentCase);
    void SetColorAccentCaseValue(TemplateColorAccentCase colorAccentCase, string value);
    void SetColorAccentCaseColor(TemplateColorAccentCase colorAccentCase, Color color);

    // TemplateCheckBox
    void SetCheckBoxAttribute(TemplateCheckBox checkBox, ComplexAttribute attribute);
    void SetCheckBoxReadonly(TemplateCheckBox checkBox, bool value);
    void SetCheckBoxShowSelectAll(TemplateCheckBox checkBox, bool value);

    // TemplateLabel
    void SetLabelValue(TemplateLabel label, string value);
    void SetLabelIsBold(TemplateLabel label, bool value);
    void SetLabelIsHighlighted(TemplateLabel label, bool value);
}
