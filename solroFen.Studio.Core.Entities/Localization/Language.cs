/*
 * Holds one language of a solution: its codes and names, whether it is the default, and its
 * translations. Each persistent property goes through SetPersistentProperty. A code change also
 * raises Locale, and a name change also raises Description, since those are built from them. The
 * language hands its change observer down to its translations, both when the observer is set and
 * when the list changes, so edits to a translation reach the same observer.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace solroFen.Studio.Core.Entities.Localization;

/// <summary>
/// A language of a solution with its translations; changes are reported to the change observer
/// (the solution).
/// </summary>
public class Language : PersistentObject
{
    /// <summary>
    /// Each new language gets a fresh GUID as its id; the Id setter can replace it, for example
    /// when loading.
    /// </summary>
    private string _id = Guid.NewGuid().ToString();
    private string _languageCode = string.Empty;
    private string _regionCode = string.Empty;
    private string _languageName = string.Empty;
    private string _regionName = string.Empty;
    private bool _isDefault;

    public Language(Solution solution)
    {
        Solution = solution;
        Translations.CollectionChanged += Translations_CollectionChanged;
    }

    public Solution Solution { get; }

    public ObservableCollection<Translation> Translations { get; } = new();

    public string Id
    {
        get => _id;
        set => SetPersistentProperty(ref _id, value);
    }

    public string LanguageCode
    {
        get => _languageCode;
        set
        {
            if (SetPersistentProperty(ref _languageCode, value))
                RaisePropertyChanged(nameof(Locale));
        }
    }

    public string RegionCode
    {
        get => _regionCode;
        set
        {
            if (SetPersistentProperty(ref _regionCode, value))
                RaisePropertyChanged(nameof(Locale));
        }
    }

    public string LanguageName
    {
        get => _languageName;
        set
        {
            if (SetPersistentProperty(ref _languageName, value))
                RaisePropertyChanged(nameof(Description));
        }
    }

    public string RegionName
    {
        get => _regionName;
        set
        {
            if (SetPersistentProperty(ref _regionName, value))
                RaisePropertyChanged(nameof(Description));
        }
    }

    public bool IsDefault
    {
        get => _isDefault;
        set => SetPersistentProperty(ref _isDefault, value);
    }

    /// <summary>
    /// The locale, e.g. "de-DE".
    /// </summary>
    public string Locale => LanguageCode + "-" + RegionCode;

    /// <summary>
    /// The display text, e.g. "German (Germany)".
    /// </summary>
    public string Description => LanguageName + " (" + RegionName + ")";

    protected override void OnChangeObserverSet()
    {
        base.OnChangeObserverSet();
        // Translations added before the observer was known hold no observer or an old one; this
        // pass gives each of them the new one.
        Translations.ToList().ForEach(t => t.ChangeObserver = ChangeObserver);
    }

    private void Translations_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var t in e.OldItems?.OfType<Translation>() ?? [])
        {
            // A removed translation is detached only while it still points at this language's
            // observer, so one already attached elsewhere keeps its observer.
            if (t.ChangeObserver == ChangeObserver) t.ChangeObserver = null;
        }

        foreach (var t in e.NewItems?.OfType<Translation>() ?? [])
            t.ChangeObserver = ChangeObserver;

        // A Reset carries no item lists, so every translation still in the list is wired again.
        if (e.Action == NotifyCollectionChangedAction.Reset)
            Translations.ToList().ForEach(t => t.ChangeObserver = ChangeObserver);

        // Any list change, including adding, removing or moving a translation, is reported as a
        // change of this language.
        ChangeObserver?.ChangesOccurred(this);
    }

    public override string ToString() => Locale;
}
