/*
 * A form field bound to an attribute, with its label, control type, width class, help text and
 * optional display color.
 */
namespace solroFen.Studio.Web.Json;

public class Field : ExtensibleEntity, IReferencePickerSource
{
    public string? Label { get; set; }
    public string? Attribute { get; set; }
    public string? ColorAttribute { get; set; }
    public bool UseDisplayColor { get; set; }
    public string? ControlType { get; set; }
    /// <summary>
    /// "col-lg-N"; null for the default width of 6.
    /// </summary>
    public string? Class { get; set; }
    public string? HelpText { get; set; }
    /// <summary>
    /// These three members fulfil IReferencePickerSource and are null unless the field picks a
    /// reference.
    /// </summary>
    public Column[]? CatalogColumns { get; set; }
    public Column[]? SearchableColumns { get; set; }
    public Filter? Filter { get; set; }
}
