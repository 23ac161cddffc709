namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The endpoint as stored before version 2.5 (read by LegacyRouteParser).
/// </summary>
public class LegacyRouteData
{
    public string? WorkflowName { get; set; }
    public string? ViewName { get; set; }
    public bool IsView { get; set; }
}
