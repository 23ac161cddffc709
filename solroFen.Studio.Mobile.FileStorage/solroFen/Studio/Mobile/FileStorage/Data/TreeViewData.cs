namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A tree view stores only the shared view fields.
/// </summary>
public class TreeViewData : MobileViewData
{
}
