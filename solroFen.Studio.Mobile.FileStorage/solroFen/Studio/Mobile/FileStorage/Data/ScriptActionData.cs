using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The script step as stored before version 2.6 (read by ScriptActionParser).
/// </summary>
public class ScriptActionData : WorkflowItemData
{
    public string? Code { get; set; }
}
