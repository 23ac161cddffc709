/*
 * Stores the navbar logo's image reference and size. Width and Height start at 160 and 26 unless
 * the stored data overrides them.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class NavbarLogoData
{
    // properties
    public string ImageId { get; set; } = string.Empty;

    public int Width { get; set; } = _defaultWidth;

    public int Height { get; set; } = _defaultHeight;

    // constants
    private const int _defaultWidth = 160;

    private const int _defaultHeight = 26;
}
