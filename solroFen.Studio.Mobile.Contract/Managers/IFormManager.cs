/*
 * Defines editing of a form item and its nested parts. A form is created in a workflow at a
 * position, bound to a domain class and deleted. It holds sections, which are created, renamed,
 * reordered by index and deleted. Sections hold fields, which support the same operations as
 * IFieldManager except setting control type and user interaction.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IFormManager
{ 
    Form? CreateForm(Workflow? workflow, Point position);
    void SetClass(Form? form, DomainClass? binding);
    void DeleteForm(Form? form);

    Section? CreateSection(Form? form);
    void RenameSection(Section? section, string? text);
    void MoveSection(Form? form, int oldIndex, int newIndex);
    void DeleteSection(Section? section);

    IEnumerable<Field?> CreateFields(Section? section, IEnumerable<ComplexAttribute?> complexAttributes);
    void RenameField(Field? field, string? text);
    void SetAttribute(Field? field, ComplexAttribute? attribute);
    void SetFieldWidth(Field? field, int width);
    void SetHandleChange(Field? field, bool handleChange);
    void SetHasCustomAction(Field field, bool hasCustomAction);
    /// <summary>
    /// Sections move by old and new index within one form, while a field moves by naming a target
    /// section and an index.
    /// </summary>
    void MoveField(Field? field, Section? section, int index);
    void DeleteField(Field? field);
}
