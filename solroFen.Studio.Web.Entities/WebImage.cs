namespace solroFen.Studio.Web.Entities;

/// <summary>
/// An image of the web client's login page: a picture file over a background color.
/// </summary>
public class WebImage : SmartImage
{
}
