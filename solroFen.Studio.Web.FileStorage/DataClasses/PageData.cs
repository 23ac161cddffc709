/*
 * Describes one wizard page. Mode is nullable, so an absent value stays null rather than 0; both
 * string arrays also start null.
 */
using Newtonsoft.Json;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class PageData : WorkflowItemData
{
    // data
    public int? Mode { get; set; }

    public string[] Attribute { get; set; }

    public string[] TargetReference { get; set; }

    public string Icon { get; set; } = string.Empty;

    public string IconFont { get; set; } = string.Empty;

    public string HelpText { get; set; } = string.Empty;
}
