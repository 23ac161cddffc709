namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A form: the bound class by name and its sections in order.
/// </summary>
public class FormData : MobileViewData
{
    public string? Binding { get; set; }
    public List<SectionData> Sections { get; set; } = new();
}
