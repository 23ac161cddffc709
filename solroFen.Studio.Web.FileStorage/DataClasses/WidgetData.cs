/*
 * Abstract base for cockpit widgets. Width defaults to 3 in both the attribute and the
 * initializer.
 */
using System.ComponentModel;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public abstract class WidgetData : CockpitItemData
{
    // data
    [DefaultValue(3)]
    public int Width { get; set; } = 3;
}
