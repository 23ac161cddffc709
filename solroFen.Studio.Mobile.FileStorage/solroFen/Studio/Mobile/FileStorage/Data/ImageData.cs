namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// An image view: the id of the image file (empty for none), the background color and Stretch as
/// int.
/// </summary>
public class ImageData : MobileViewData
{
    public string ImageId { get; set; } = string.Empty;
    public string? BackgroundColor { get; set; }
    public int Stretch { get; set; }
}
