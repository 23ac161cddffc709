using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The fields every mobile view stores; the three capabilities always exist so loading never meets
/// a null one.
/// </summary>
public class MobileViewData : WorkflowItemData
{
    public string? Title { get; set; }
    public CapabilityData Scan { get; set; } = new();
    public CapabilityData List { get; set; } = new();
    public CapabilityData Create { get; set; } = new();
}
