/*
 * Holds an editable list of the active solution's languages and writes the result back to it. The
 * constructor loads one LanguageViewModel per solution language. Add, Edit and the modal
 * LanguageWindow change that list in memory, SyncAsync merges in languages fetched from the
 * external data source, and Delete drops the selected rows. Nothing reaches the solution until
 * Save, which compares the list with the solution's languages and calls the language manager to
 * remove, add and update entries. With no active solution the list stays empty, and Add, SyncAsync
 * and Save return at once.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Localization.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace solroFen.Studio.Core.Localization
{
    public class LocalizationSettingsViewModel : ObservableObject, IOptionsManager
    {
        private readonly Workspace _workspace;
        private readonly IExternalDataSource? _externalDataSource;
        private readonly ILanguageManager? _languageUpdater;

        /// <summary>
        /// Working copy shown in the form; its rows can differ from the solution until Save runs.
        /// </summary>
        public ObservableCollection<LanguageViewModel> Languages { get; } = [];

        public LocalizationSettingsViewModel(Workspace workspace, IExternalDataSource? dataSource, ILanguageManager? languageUpdater)
        {
            _workspace = workspace;
            _externalDataSource = dataSource;
            _languageUpdater = languageUpdater;
            AddCommand = new Command(Add);
            SyncCommand = new Command(SyncAsync);
            // Without an active solution the list is left empty, and HasActiveSolution reports
            // false to the view.
            if (_workspace.ActiveSolution is not null)
            {
                Build(_workspace.ActiveSolution.Languages);
            }
        }

        public bool HasActiveSolution => _workspace.ActiveSolution is not null;

        public System.Windows.Input.ICommand AddCommand { get; }

        public System.Windows.Input.ICommand SyncCommand { get; }

        private async void SyncAsync()
        {
            if (_workspace.ActiveSolution is null)
            {
                return;
            }

            var result = await _externalDataSource!.FetchLanguagesAsync(_workspace.ActiveSolution);
            // A fetch that reports an exception ends the sync with no change to the list and no
            // message.
            if (result.Exception is not null)
            {
                return;
            }

            // Languages missing a language or region code are kept out of the list and only named
            // in the warning below; ToArray fixes this set so that Except sees the same items.
            var invalidLanguages = result.Languages.Where(l => string.IsNullOrWhiteSpace(l.LanguageCode) || string.IsNullOrWhiteSpace(l.RegionCode)).ToArray();

            foreach (var language in result.Languages.Except(invalidLanguages))
            {
                // Matching is by the Locale string, so a fetched language whose Locale equals an
                // existing row's is skipped, and that row is left untouched.
                var viewModel = Languages.FirstOrDefault(l => l.Locale == language.Locale);

                if (viewModel is null)
                {
                    Languages.Add(new LanguageViewModel(language, this));
                }
            }

            if (invalidLanguages.Length > 0)
            {
                var dialog = new ContentDialog()
                {
                    Content = string.Format(Resources.InvalidLanguagesMessage, String.Join(", ", invalidLanguages.Select(l => l.ToString()))),
                    PrimaryButtonText = Resources.Ok
                };

                // The warning is modal; the method returns once it is closed.
                dialog.ShowAsync().FireAndForget();
            }
        }

        private void Build(IEnumerable<Language> languages)
        {
            // Clearing first makes a repeated call replace the list rather than append to it.
            Languages.Clear();

            foreach (var language in languages)
            {
                Languages.Add(new LanguageViewModel(language, this));
            }
        }

        private void Add()
        {
            if (_workspace.ActiveSolution is null)
            {
                return;
            }

            // The new row is not added to the list here; ShowLanguageInEditMode adds it only if
            // the dialog is confirmed.
            var model = new LanguageViewModel(new Language(_workspace.ActiveSolution), this);
            ShowLanguageInEditMode(model, true);
        }

        internal void Edit(LanguageViewModel language)
        {
            ShowLanguageInEditMode(language);
        }

        private void ShowLanguageInEditMode(LanguageViewModel language, bool add = false)
        {
            var window = new LanguageWindow()
            {
                Owner = Application.Current.MainWindow,
                DataContext = language,
                Title = add ? Resources.AddLanguage : Resources.EditLanguage
            };

            window.ActionButton.Content = add ? Resources.AddAccessText : Resources.SaveAccessText;
            // The dialog edits plain text boxes rather than bound properties, so cancelling leaves
            // the view model unchanged.
            window.LanguageCodeTextBox.Text = language.LanguageCode;
            window.LanguageNameTextBox.Text = language.LanguageName;
            window.RegionCodeTextBox.Text = language.RegionCode;
            window.RegionNameTextBox.Text = language.RegionName;
            window.IsDefaultCheckBox.IsChecked = language.IsDefault;

            if (window.ShowDialog() == true)
            {
                language.LanguageCode = window.LanguageCodeTextBox.Text;
                language.LanguageName = window.LanguageNameTextBox.Text;
                language.RegionCode = window.RegionCodeTextBox.Text;
                language.RegionName = window.RegionNameTextBox.Text;
                // The first language added becomes the default even if the box is unchecked,
                // because Count is still 0 before the Add below.
                language.IsDefault = window.IsDefaultCheckBox.IsChecked == true || Languages.Count == 0;
                if (language.IsDefault)
                {
                    // Clearing the flag on every other row leaves this one as the only default
                    // after a confirmed edit; Except with a one-element array excludes just this
                    // instance.
                    Languages.Except(new LanguageViewModel[] { language }).ToList().ForEach(l =>
                    {
                        l.IsDefault = false;
                    });
                }

                if (add)
                {
                    Languages.Add(language);
                }
            }
        }

        public bool CanDelete()
        {
            return Languages.Any(l => l.IsSelected);
        }

        public void Delete()
        {
            // ToArray takes a snapshot, because removing from an ObservableCollection while
            // enumerating it throws.
            foreach (var language in Languages.Where(l => l.IsSelected).ToArray())
            {
                Languages.Remove(language);
            }
        }

        /// <summary>
        /// Removals run first, then additions, then updates, each matched by Language.Equals
        /// against the solution's current languages.
        /// </summary>
        public void Save()
        {
            if (_workspace.ActiveSolution is null)
            {
                return;
            }

            // remove deleted languages

            foreach (var language in _workspace.ActiveSolution.Languages
                .Where(l => !Languages.Any(language => language.Language.Equals(l))).ToArray())
            {
                _languageUpdater!.RemoveLanguage(language);
            }

            // add new languages or update existing ones

            var newLanguages = Languages.Where(l => !_workspace.ActiveSolution.Languages.Any(language => l.Language.Equals(language)));

            // newLanguages is a deferred LINQ query; ToArray evaluates it once before the
            // AddLanguage calls start.
            foreach (var newLanguage in newLanguages.ToArray())
            {
                _languageUpdater!.AddLanguage(newLanguage.Language);
            }

            var existingLanguages = Languages.Except(newLanguages);

            // Every remaining row gets all four updates whether or not it changed; this loop only
            // sets a default and never clears one.
            foreach (var existingLanguage in existingLanguages)
            {
                _languageUpdater!.UpdateLanguageCode(existingLanguage.Language, existingLanguage.LanguageCode);
                _languageUpdater!.UpdateLanguageName(existingLanguage.Language, existingLanguage.LanguageName);
                _languageUpdater!.UpdateRegionCode(existingLanguage.Language, existingLanguage.RegionCode);
                _languageUpdater!.UpdateRegionName(existingLanguage.Language, existingLanguage.RegionName);

                if (existingLanguage.IsDefault)
                {
                    _languageUpdater!.UpdateDefaultLanguage(existingLanguage.Language);
                }
            }
        }    
    }
}
