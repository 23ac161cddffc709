/*
 * Defines editing of the fields inside a form section. Fields are created from a set of complex
 * attributes and can be renamed or rebound to an attribute. Their width, control type, user
 * interaction, change handling and custom action flag can each be set. Fields can also be moved
 * into a section at an index, or deleted.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IFieldManager
{
    IEnumerable<Field?> CreateFields(Section? section, IEnumerable<ComplexAttribute?> complexAttributes);
    void RenameField(Field? field, string? text);
    void SetAttribute(Field? field, ComplexAttribute? attribute);
    void SetFieldWidth(Field? field, int width);
    void SetControlType(Field? field, ControlType controlType);
    void SetUserInteraction(Field? field, UserInteraction access);
    void SetHandleChange(Field? field, bool handleChange);
    void SetHasCustomAction(Field field, bool hasCustomAction);
    /// <summary>
    /// Moving takes the target section plus an index, so the destination section is named
    /// explicitly rather than reordering by old and new index.
    /// </summary>
    void MoveField(Field? field, Section? section, int index);
    void DeleteField(Field? field);
}
