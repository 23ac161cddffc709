using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A tab; Mode stays null in files written before the mode existed, so the parsers infer it.
/// </summary>
public class TabData : WorkflowItemData
{
    public int? Mode { get; set; }
    public string? Icon { get; set; }
    public string? IconFont { get; set; }
    public string[]? Attribute { get; set; }
}
