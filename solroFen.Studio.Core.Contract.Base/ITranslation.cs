namespace solroFen.Studio.Core.Contract;

/// <summary>
/// A translated text, found by its key.
/// </summary>
public interface ITranslation
{
    string Key { get; set; }
}
