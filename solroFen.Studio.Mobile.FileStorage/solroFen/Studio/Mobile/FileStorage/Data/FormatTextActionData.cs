using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The formatted text as stored before version 2.6 (read by FormatTextActionParser).
/// </summary>
public class FormatTextActionData : WorkflowItemData
{
    public List<FormatStringData> Strings { get; set; } = new();
}
