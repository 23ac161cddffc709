namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A text view stores only the shared view fields.
/// </summary>
public class TextViewData : MobileViewData
{
}
