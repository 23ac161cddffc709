using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A message step and its text.
/// </summary>
public class ShowMessageData : WorkflowItemData
{
    public string? Message { get; set; }
}
