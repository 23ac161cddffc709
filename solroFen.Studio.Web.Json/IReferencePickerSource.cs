namespace solroFen.Studio.Web.Json;

/// <summary>
/// A column or field that picks a reference from a catalog list.
/// </summary>
public interface IReferencePickerSource
{
    Column[]? CatalogColumns { get; set; }
    Column[]? SearchableColumns { get; set; }
    Filter? Filter { get; set; }
}
