/*
 * Stored chart button: name, icon, icon font and class strings, plus an action that starts as a
 * fresh, empty CockpitActionData.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class ChartButtonData : CockpitItemData
{
    public string Name { get; set; } = string.Empty;

    public string Icon { get; set; } = string.Empty;

    public string IconFont { get; set; } = string.Empty;

    public string Class { get; set; } = string.Empty;

    public CockpitActionData Action { get; set; } = new CockpitActionData();
}
