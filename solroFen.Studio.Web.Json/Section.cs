namespace solroFen.Studio.Web.Json;

public class Section : ExtensibleEntity
{
    public string? Name { get; set; }
    /// <summary>
    /// One field per row.
    /// </summary>
    public List<Field> Rows { get; set; } = new();
}
