/*
 * Wraps one language's translation for a single key so that a grid cell can show and edit it
 * before the translation exists. Reads go to the wrapped Translation when present, otherwise to a
 * locally kept key and an empty value. Writes go through ITranslationManager, and property changes
 * on the Translation are relayed as this object's own.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities.Localization;
using System.ComponentModel;

namespace solroFen.Studio.Core.Localization
{
    public class TranslationViewModel : ObservableObject
    {
        private readonly ITranslationManager _manager;
        private string _key = string.Empty;
        private Translation? _translation;

        public TranslationViewModel(Translation? translation, string key, Language language, ITranslationManager manager)
        {
            _key = key;
            _manager = manager;
            Language = language;
            Translation = translation;
            if (Translation is not null)
            {
                // Weak subscription with an empty property name, so every property change of the
                // translation reaches the handler without keeping this view model alive.
                PropertyChangedEventManager.AddHandler(Translation, Translation_PropertyChanged, string.Empty);
            }
        }

        public Language Language { get; }

        public Translation? Translation
        {
            get => _translation;
            set
            {
                // Swapping the translation changes what both Key and Value read, so both are
                // announced.
                if (SetProperty(ref _translation, value))
                {
                    RaisePropertyChanged(nameof(Key));
                    RaisePropertyChanged(nameof(Value));
                }
            }
        }

        public string Key
        {
            get => Translation?.Key ?? _key;
            set
            {
                if (Translation is not null)
                {
                    // The manager applies the new key, and no notification is raised here;
                    // Translation_PropertyChanged relays any Key change the translation reports.
                    _manager.UpdateKey(Translation, value);
                }
                else
                {
                    // Without a translation the key is only kept locally, and the Value setter
                    // uses it when the first value is entered.
                    SetProperty(ref _key, value);
                }
            }
        }

        public string Value
        {
            get => Translation?.Value ?? string.Empty;
            set
            {
                if (Translation is null)
                {
                    // The first value typed into an empty cell creates the translation under the
                    // current Key.
                    Translation = _manager.CreateTranslation(Language, Key, value);
                    PropertyChangedEventManager.AddHandler(Translation, Translation_PropertyChanged, string.Empty);
                }
                else
                {
                    _manager.UpdateValue(Translation, value);
                }
            }
        }

        public void Delete()
        {
            if (Translation is not null)
            {
                _manager.RemoveTranslation(Language, Translation);
                PropertyChangedEventManager.RemoveHandler(Translation, Translation_PropertyChanged, string.Empty);
                // Afterwards Key falls back to _key, which holds the constructor key or the last
                // key set while no translation existed.
                Translation = null;
            }
        }

        private void Translation_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Translation.Key):
                    RaisePropertyChanged(nameof(Key));
                    break;
                case nameof(Translation.Value):
                    RaisePropertyChanged(nameof(Value));
                    break;
            }
        }
    }
}
