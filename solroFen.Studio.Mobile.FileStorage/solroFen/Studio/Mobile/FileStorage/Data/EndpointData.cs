namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The target of a route or of the start route: the workflow name and the name of the item in it.
/// </summary>
public class EndpointData
{
    public string? WorkflowName { get; set; }
    public string? ViewName { get; set; }
    public bool IsView { get; set; }
}
