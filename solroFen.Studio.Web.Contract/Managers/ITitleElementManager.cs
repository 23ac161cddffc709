/*
 * Edits a form's title elements: each has a type and either static text or an attribute, and
 * elements are reordered by index within the form or deleted.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface ITitleElementManager
{
    /// <summary>
    /// Returns nothing, so this call gives the caller no handle to the new title element.
    /// </summary>
    void CreateTitleElement(Form form);

    void SetType(TitleElement titleElement, TitleElementType titleElementType);

    void SetStaticText(TitleElement titleElement, string text);

    void SetAttribute(TitleElement titleElement, ComplexAttribute referencedItem);

    void MoveTitleElement(Form form, int oldIndex, int newIndex);

    void DeleteTitleElement(TitleElement titleElement);
}
