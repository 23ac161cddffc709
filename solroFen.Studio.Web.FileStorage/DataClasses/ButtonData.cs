/*
 * Stored button workflow item with icon, icon font and class strings, each empty by default.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class ButtonData : WorkflowItemData
{
    public string Icon { get; set; } = string.Empty;
    
    public string IconFont { get; set; } = string.Empty;
    
    public string Class { get; set; } = string.Empty;
}
