/*
 * Holds a located workflow item, which may be null, and a list of display modes.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow;

public class LocateResult
{
    public MobileWorkflowItem? Item { get; set; }
    
    public List<DisplayMode> DisplayModes { get; } = new();
}
