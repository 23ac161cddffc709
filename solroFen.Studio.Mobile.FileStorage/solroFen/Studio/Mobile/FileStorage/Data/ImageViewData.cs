namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The image view as stored before version 2.5 (read by ImageViewParser).
/// </summary>
public class ImageViewData : MobileViewData
{
    public string ImageId { get; set; } = string.Empty;
    public string? BackgroundColor { get; set; }
    public int Stretch { get; set; }
}
