/*
 * Pairs a condition with optional columns, rows and item positions, each null when absent.
 */
namespace solroFen.Studio.Mobile.Json;

public class LayoutQuery
{
    public LayoutCondition? Condition { get; set; }
    public string[]? Columns { get; set; }
    public string[]? Rows { get; set; }
    public QueryItem[]? Items { get; set; }
}
