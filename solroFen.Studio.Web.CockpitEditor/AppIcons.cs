namespace solroFen.Studio.Web.CockpitEditor;

/// <summary>
/// Keys of the icons the cockpit editor names in code; each value equals its member name, so
/// nameof and the value give the same resource key.
/// </summary>
public static class AppIcons
{
    public const string BarChartIcon = nameof(BarChartIcon);

    public const string BarChartSegmentIcon = nameof(BarChartSegmentIcon);

    public const string ColorIcon = nameof(ColorIcon);

    public const string DonutSegmentIcon = nameof(DonutSegmentIcon);
}
