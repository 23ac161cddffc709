using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A formatted text and its strings in order.
/// </summary>
public class FormatTextData : WorkflowItemData
{
    public List<FormatStringData> Strings { get; set; } = new();
}
