using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The message step as stored before version 2.6 (read by ShowMessageActionParser).
/// </summary>
public class ShowMessageActionData : WorkflowItemData
{
    public string? Message { get; set; }
}
