/*
 * Groups the translations that share one key into a grid row and keeps Name and each translation's
 * Key in step. Setting Name writes it to every translation. While the row has more than one
 * translation, a Key change on the first one is copied back into Name. The handlers use the WPF
 * weak event managers, so these subscriptions do not keep the row alive.
 */
using solroFen.Studio.Core.Contract;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace solroFen.Studio.Core.Localization
{
    public class RowViewModel : ObservableObject
    {
        private TranslationViewModel? _firstTranslation;

        private string _name = string.Empty;

        public ObservableCollection<TranslationViewModel> Translations { get; } = [];

        public RowViewModel()
        {
            System.Collections.Specialized.CollectionChangedEventManager.AddHandler(Translations, Translations_CollectionChanged);
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // When the first translation raises its Key change, Translation_KeyChanged sets
                // Name to the same value, which SetProperty ignores, so the loop stops.
                if (SetProperty(ref _name, value))
                {
                    foreach (var t in Translations)
                    {
                        t.Key = value;
                    }
                }
            }
        }

        private void Translations_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (Translations.Count > 1 && _firstTranslation != Translations[0])
            {
                _firstTranslation = Translations[0];
                PropertyChangedEventManager.AddHandler(_firstTranslation, Translation_KeyChanged, nameof(ITranslation.Key));
                return;
            }

            _firstTranslation = null;
        }

        private void Translation_KeyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (sender is TranslationViewModel translation)
            {
                Name = translation.Key;
            }
        }
    }
}
