namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A wizard: the bound class by name, the progress flag and its pages in order.
/// </summary>
public class WizardData : MobileViewData
{
    public string? Binding { get; set; }
    public bool HideProgress { get; set; }
    public List<PageData> Pages { get; set; } = new();
}
