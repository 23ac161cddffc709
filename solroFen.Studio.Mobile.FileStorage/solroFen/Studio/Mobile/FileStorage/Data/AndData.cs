using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// An and gate; only the number of inputs is stored.
/// </summary>
public class AndData : WorkflowItemData
{
    public int NumberOfInputs { get; set; }
}
