/*
 * Stores an image reference, which starts null, and a background colour, which starts empty.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class SmartImageData
{
    // properties
    public string ImageId { get; set; }

    public string BackgroundColor { get; set; } = string.Empty;
}
