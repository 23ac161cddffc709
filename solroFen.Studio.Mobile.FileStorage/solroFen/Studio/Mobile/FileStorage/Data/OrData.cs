using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// An or gate; only the number of inputs is stored.
/// </summary>
public class OrData : WorkflowItemData
{
    public int NumberOfInputs { get; set; }
}
