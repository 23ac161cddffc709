using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A class extension: the domain class by name, its texts, the thumbnail attribute path and its
/// attribute extensions.
/// </summary>
public class MobileClassData : EntityData
{
    public string? Name { get; set; }
    public string? DomainClass { get; set; }
    public string? Title { get; set; }
    public string? Subtitle { get; set; }
    public bool ExcludeFromProject { get; set; }
    public string[]? Thumbnail { get; set; }
    public List<MobileAttributeData> Attributes { get; set; } = new();
}
