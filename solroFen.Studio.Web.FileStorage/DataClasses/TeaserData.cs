/*
 * Teaser item with an image reference, which starts null, and a text colour.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class TeaserData : CockpitItemData
{
    // data
    public string ImageId { get; set; }

    public string TextColor { get; set; } = string.Empty;
}
