namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The form as stored before version 2.5 (read by DetailViewParser).
/// </summary>
public class DetailViewData : MobileViewData
{
    public string? Binding { get; set; }
    public List<SectionData> Sections { get; set; } = new();
}
