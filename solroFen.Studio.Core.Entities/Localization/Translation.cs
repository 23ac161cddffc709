/*
 * Holds the text of one key in one language. Id (a new GUID by default), Key and Value go through
 * SetPersistentProperty, so edits can reach the change observer that the owning Language hands to
 * each translation.
 */
using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.Entities.Localization;

/// <summary>
/// The text of one key in one language.
/// </summary>
public class Translation : PersistentObject, ITranslation
{
    private string _id = Guid.NewGuid().ToString();
    private string _key = string.Empty;
    private string _value = string.Empty;

    public Translation(Language language)
    {
        Language = language;
    }

    public Language Language { get; }

    public string Id
    {
        get => _id;
        set => SetPersistentProperty(ref _id, value);
    }

    public string Key
    {
        get => _key;
        set => SetPersistentProperty(ref _key, value);
    }

    public string Value
    {
        get => _value;
        set => SetPersistentProperty(ref _value, value);
    }

    public override string ToString() => $"{Key}: {Value}";
}
