/*
 * Describes one tab. Its shape matches PageData, and Mode and both arrays start null.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class TabData : WorkflowItemData
{
    // data
    public int? Mode { get; set; }

    public string[] Attribute { get; set; }

    public string[] TargetReference { get; set; }

    public string Icon { get; set; } = string.Empty;

    public string IconFont { get; set; } = string.Empty;

    /// <summary>
    /// The DefaultValue attribute matches the empty initializer, so serializer settings that honour
    /// default values treat an empty HelpText as the default.
    /// </summary>
    [DefaultValue("")]
    public string HelpText { get; set; } = string.Empty;
}
