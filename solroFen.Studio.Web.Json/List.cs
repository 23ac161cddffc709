namespace solroFen.Studio.Web.Json;

public class List : BarView
{
    public List<Column> Columns { get; set; } = new();
    /// <summary>
    /// The row activator, marked Default.
    /// </summary>
    public List<Activator> Activators { get; set; } = new();
    public string? SortField { get; set; }
    /// <summary>
    /// "eAscending" or "eDescending".
    /// </summary>
    public string? SortDirection { get; set; }
    public string? DefaultFilterFileName { get; set; }
}
