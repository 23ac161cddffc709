/*
 * Stored form field: attribute arrays, an integer control type, help text and a width.
 */
using System.ComponentModel;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class FieldData : WorkflowItemData
{
    public string[] Attribute { get; set; }

    public string[] ColorAttribute { get; set; }

    public int ControlType { get; set; }

    public string HelpText { get; set; } = string.Empty;

    /// <summary>
    /// The attribute and the initializer both say 6, so they must be changed together.
    /// </summary>
    [DefaultValue(6)]
    public int Width { get; set; } = 6;
}
