using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A negation stores only the shared item fields.
/// </summary>
public class NegateData : WorkflowItemData
{
}
