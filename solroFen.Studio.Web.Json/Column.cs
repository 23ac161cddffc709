/*
 * A list column bound to an attribute path. Through IReferencePickerSource it also carries catalog
 * columns, searchable columns and a filter for picking a reference.
 */
namespace solroFen.Studio.Web.Json;

public class Column : ExtensibleEntity, IReferencePickerSource
{
    /// <summary>
    /// Dotted attribute path.
    /// </summary>
    public string? Attribute { get; set; }
    public string? Label { get; set; }
    public string? ColorAttribute { get; set; }
    public bool UseDisplayColor { get; set; }
    public Column[]? CatalogColumns { get; set; }
    public Column[]? SearchableColumns { get; set; }
    public Filter? Filter { get; set; }
}
