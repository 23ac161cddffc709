namespace solroFen.Studio.Core.FileStorage.DataClasses;

/// <summary>
/// The text stored for one key in one language.
/// </summary>
public class TranslationData
{
    public string Id { get; set; } = string.Empty;
    public string Key { get; set; } = string.Empty;
    public string Value { get; set; } = string.Empty;
}
