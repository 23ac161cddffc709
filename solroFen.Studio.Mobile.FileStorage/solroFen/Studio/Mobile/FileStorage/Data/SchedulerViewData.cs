namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A scheduler view stores only the shared view fields.
/// </summary>
public class SchedulerViewData : MobileViewData
{
}
