/*
 * Edits forms in a workflow on three levels. The form is bound to a domain class, its sections are
 * named and ordered, and the fields inside each section are bound to attributes and given a colour
 * attribute, control type, width and help text. Fields are created in bulk from a list of
 * attributes.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface IFormManager
{
    Form CreateForm(Workflow workflow, Point position);

    void SetClass(Form form, DomainClass binding);

    void DeleteForm(Form form);

    Section CreateSection(Form form);

    void RenameSection(Section section, string text);

    void MoveSection(Form form, int oldIndex, int newIndex);

    void DeleteSection(Section section);

    IEnumerable<Field> CreateFields(Section section, IEnumerable<ComplexAttribute> attributes);

    void RenameField(Field field, string text);

    void SetAttribute(Field field, ComplexAttribute attribute);

    void SetColorAttribute(Field field, ComplexAttribute attribute);

    void SetControlType(Field field, ControlType controlType);

    void SetWidth(Field field, int width);

    void SetHelpText(Field field, string text);

    /// <summary>
    /// Unlike section moves, which reorder within one form by old and new index, a field move names
    /// its target section and index, so a field can also change sections.
    /// </summary>
    void MoveField(Field field, Section section, int newIndex);

    void DeleteField(Field field);
}
