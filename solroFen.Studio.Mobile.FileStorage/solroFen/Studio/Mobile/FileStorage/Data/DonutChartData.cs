namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A donut chart stores only the shared view fields.
/// </summary>
public class DonutChartData : MobileViewData
{
}
