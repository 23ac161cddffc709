/*
 * Wraps one Language entity as an editable row in the localization settings list. The constructor
 * copies the entity's codes, names and default flag into fields, and later edits change only these
 * fields, not the entity. LocalizationSettingsViewModel reads the fields back in Save to push the
 * changes, and EditCommand hands this row to that editor to open the edit dialog. Locale and
 * Description are computed from the fields, so each setter also raises a change for the computed
 * property that depends on it.
 */
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Localization;
using System.Windows.Input;

namespace solroFen.Studio.Core.Localization
{
    public class LanguageViewModel : ObservableObject
    {
        private readonly LocalizationSettingsViewModel _editor;
        private string _languageCode;
        private string _languageName;
        private string _regionCode;
        private string _regionName;
        private bool _isDefault;
        private bool _isSelected;

        /// <summary>
        /// editor must be the settings view model that owns this row, because Edit calls back into
        /// it.
        /// </summary>
        public LanguageViewModel(Language language, LocalizationSettingsViewModel editor)
        {
            Language = language;
            EditCommand = new Command(Edit);
            _editor = editor;
            _languageCode = language.LanguageCode;
            _regionCode = language.RegionCode;
            _languageName = language.LanguageName;
            _regionName = language.RegionName;
            _isDefault = language.IsDefault;
        }

        public Language Language { get; }

        public ICommand EditCommand { get; }

        /// <summary>
        /// For example, LanguageCode "de" and RegionCode "AT" give "de-AT"; SyncAsync compares
        /// fetched languages against this value to skip ones already listed.
        /// </summary>
        public string Locale { get => LanguageCode + "-" + RegionCode; }

        public string Description { get => LanguageName + " (" + RegionName + ")"; }

        public string LanguageCode
        {
            get => _languageCode;
            set
            {
                // Locale is raised only when SetProperty reports a real change, so assigning the
                // same code again raises nothing.
                if (SetProperty(ref _languageCode, value))
                {
                    RaisePropertyChanged(nameof(Locale));
                }
            }
        }

        public string RegionCode
        {
            get => _regionCode;
            set
            {
                if (SetProperty(ref _regionCode, value))
                {
                    RaisePropertyChanged(nameof(Locale));
                }
            }
        }

        public string LanguageName
        {
            get => _languageName;
            set
            {
                if (SetProperty(ref _languageName, value))
                {
                    RaisePropertyChanged(nameof(Description));
                }
            }
        }

        public string RegionName
        {
            get => _regionName;
            set
            {
                if (SetProperty(ref _regionName, value))
                {
                    RaisePropertyChanged(nameof(Description));
                }
            }
        }

        /// <summary>
        /// Not copied from the entity: the list's selection sets it, and Delete removes every row
        /// where it is true.
        /// </summary>
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }

        public bool IsDefault { get => _isDefault; set => SetProperty(ref _isDefault, value); }

        private void Edit()
        {
            _editor.Edit(this);
        }
    }
}
