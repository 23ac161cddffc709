using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A script step and its code.
/// </summary>
public class ScriptData : WorkflowItemData
{
    public string? Code { get; set; }
}
