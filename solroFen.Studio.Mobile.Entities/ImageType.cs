namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Image shown in a list template. Stored as an int; None shows no image.
/// </summary>
public enum ImageType
{
    None,
    Icon,
    Thumbnail,
}
