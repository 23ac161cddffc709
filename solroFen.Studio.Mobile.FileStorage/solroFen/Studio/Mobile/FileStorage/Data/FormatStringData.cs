using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A string of a formatted text; Input is the name of its input (null lets the loader generate
/// one).
/// </summary>
public class FormatStringData : WorkflowItemData
{
    public string? Input { get; set; }
    public string? InlineValue { get; set; }
}
