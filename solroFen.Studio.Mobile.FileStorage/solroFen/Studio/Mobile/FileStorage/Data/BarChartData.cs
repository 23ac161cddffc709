namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A bar chart stores only the shared view fields.
/// </summary>
public class BarChartData : MobileViewData
{
}
