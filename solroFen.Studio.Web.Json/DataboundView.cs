namespace solroFen.Studio.Web.Json;

public abstract class DataboundView : View
{
    /// <summary>
    /// Name of the bound class.
    /// </summary>
    public string? Binding { get; set; }
}
