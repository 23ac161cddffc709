/*
 * Grid of column and row strings, empty by default, with optional queries left null when absent.
 */
namespace solroFen.Studio.Mobile.Json;

public class LayoutGrid
{
    public string[] Columns { get; set; } = Array.Empty<string>();
    public string[] Rows { get; set; } = Array.Empty<string>();
    public LayoutQuery[]? Queries { get; set; }
}
