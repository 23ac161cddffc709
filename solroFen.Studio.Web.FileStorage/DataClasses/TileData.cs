/*
 * Describes a single tile: its name, icon styling, an action, and a width.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class TileData : CockpitItemData
{
    // data
    public string Name { get; set; } = string.Empty;

    public string Icon { get; set; } = string.Empty;
    
    public string IconFont { get; set; } = string.Empty;

    public string IconColor { get; set; } = string.Empty;
    
    /// <summary>
    /// The attribute and the initializer both give 1. Change them together, or default-value
    /// serialization will disagree with newly constructed tiles.
    /// </summary>
    [DefaultValue(1)]
    public int Width { get; set; } = 1;

    public CockpitActionData Action { get; set; } = new();
}
