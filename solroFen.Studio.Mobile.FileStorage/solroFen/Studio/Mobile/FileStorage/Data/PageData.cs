using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A wizard page; Mode stays null in files written before the mode existed.
/// </summary>
public class PageData : WorkflowItemData
{
    public int? Mode { get; set; }
    public string[]? Attribute { get; set; }
}
