/*
 * Form section: an optional header and rows, each row a list of fields.
 */
namespace solroFen.Studio.Mobile.Json;

public class Section : ExtensibleEntity
{
    public string? Header { get; set; }
    public List<List<Field>> Rows { get; set; } = new();
}
