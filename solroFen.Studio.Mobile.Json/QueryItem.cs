/*
 * Grid position for a named item inside a layout query.
 */
namespace solroFen.Studio.Mobile.Json;

public class QueryItem
{
    public string? Name { get; set; }
    public LayoutPosition? GridIndex { get; set; }
}
