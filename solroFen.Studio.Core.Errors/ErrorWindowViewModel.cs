/*
 * Backs the issues panel by listening on the message broker for solution open, close, validation
 * and export messages, then rebuilding or extending the Issues collection from them. Each incoming
 * issue is wrapped in a row view model. A default collection view over Issues sorts rows by
 * severity and holds a filter built from the search text and three severity toggles. The toggles
 * are saved through the settings provider, reloaded whenever its settings change, and each change
 * rebuilds the filter. The toggle button labels show per-severity counts and are refreshed
 * whenever the set of issues changes.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Searching;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Docking;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Errors.Properties;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Project = solroFen.Studio.Core.Entities.SolutionItems.Project;
using ProjectItem = solroFen.Studio.Core.Entities.SolutionItems.ProjectItem;

namespace solroFen.Studio.Core.Errors
{
    public class ErrorWindowViewModel :
        ObservableObject,
        IDockableWindow
    {
        /// <summary>
        /// Apart from the settings provider, these services are only handed on to each
        /// ValidationIssueViewModel so its rows can navigate.
        /// </summary>
        private readonly IFileOpener _fileOpener;
        private readonly IAvalonDockManager _dockManager;
        private readonly IWindowPresenter _windowPresenter;
        private readonly ISettingsProvider _settingsProvider;
        private readonly IWorkflowItemPresenter _presenter;

        /// <summary>
        /// Collection of all issues.
        /// </summary>
        public ObservableCollection<IssueViewModel> Issues { get; } = [];

        private Solution? _solution;
        /// <summary>
        /// Starts empty, which GetFilter treats as no search at all.
        /// </summary>
        private string _searchString = string.Empty;
        /// <summary>
        /// The toggle fields start false until InitializeSettings assigns the stored values through
        /// the properties.
        /// </summary>
        private bool _showErrors;
        private bool _showWarnings;
        private bool _showSuggestions;

        public ErrorWindowViewModel(IMessageBroker messageBroker,
                                    IFileOpener fileOpener,
                                    IAvalonDockManager dockManager,
                                    IWindowPresenter windowPresenter,
                                    ISettingsProvider settingsProvider,
                                    IWorkflowItemPresenter presenter)
        {
            _fileOpener = fileOpener;
            _dockManager = dockManager;
            _windowPresenter = windowPresenter;
            _settingsProvider = settingsProvider;
            // Reloading through the property setters means a stored value that differs from the
            // current one also rebuilds the filter, updates its label and is saved again.
            _settingsProvider.SettingsChanged += (sender, args) => InitializeSettings();
            _presenter = presenter;

            messageBroker.Subscribe<SolutionOpenedMessage>(SolutionOpened);
            messageBroker.Subscribe<SolutionClosedMessage>(SolutionClosed);
            messageBroker.Subscribe<SolutionValidatedMessage>(SolutionValidated);
            messageBroker.Subscribe<SolutionExportedMessage>(SolutionExported);

            // GetDefaultView returns the view WPF uses for Issues by default, so the sort and
            // filter set here apply to any binding made directly to Issues.
            CollectionView = CollectionViewSource.GetDefaultView(Issues);
            // Rows are ordered by the Severity enum's values, lowest first.
            CollectionView.SortDescriptions.Add(new SortDescription(nameof(IssueViewModel.Severity), ListSortDirection.Ascending));

            InitializeSettings();
            // This call is still needed after InitializeSettings. When a loaded toggle equals the
            // field's starting value false, its setter sees no change and skips ApplyFilter. If
            // all three load false, no filter would ever be set without this call.
            ApplyFilter();
        }

        public Solution? Solution
        {
            get => _solution;
            set => SetProperty(ref _solution, value);
        }

        public string Title => Translations.ErrorWindowTitle;

        /// <summary>
        /// Same id that ErrorsComponent registers the window under and that its show command asks
        /// the presenter to open.
        /// </summary>
        public string Id => "Pit.Studio.ErrorWindow";

        public ICollectionView CollectionView { get; }

        public string SearchString
        {
            get => _searchString;
            set
            {
                if (SetProperty(ref _searchString, value))
                {
                    RaiseSeverityPropertyChanged();
                    ApplyFilter();
                }
            }
        }

        public bool ShowErrors
        {
            get => _showErrors;
            set
            {
                // On a reported change the label refreshes, the filter is rebuilt, and the value
                // is stored under the key ErrorsComponent registers with a default of true.
                if (SetProperty(ref _showErrors, value))
                {
                    RaisePropertyChanged(nameof(ShowErrorsButtonText));
                    ApplyFilter();
                    _settingsProvider.SaveSetting("Errors.ShowErrors", value);
                }
            }
        }

        public bool ShowWarnings
        {
            get => _showWarnings;
            set
            {
                if (SetProperty(ref _showWarnings, value))
                {
                    RaisePropertyChanged(nameof(ShowWarningsButtonText));
                    ApplyFilter();
                    _settingsProvider.SaveSetting("Errors.ShowWarnings", value);
                }
            }
        }

        public bool ShowSuggestions
        {
            get => _showSuggestions;
            set
            {
                if (SetProperty(ref _showSuggestions, value))
                {
                    RaisePropertyChanged(nameof(ShowSuggestionsButtonText));
                    ApplyFilter();
                    _settingsProvider.SaveSetting("Errors.ShowSuggestions", value);
                }
            }
        }

        /// <summary>
        /// These counts cover every issue in Issues, not only the rows the current filter lets
        /// through.
        /// </summary>
        private int PotentialNumberOfErrors => Issues.Count(x => x.Severity == Severity.Error);

        private int PotentialNumberOfWarnings => Issues.Count(x => x.Severity == Severity.Warning);

        private int PotentialNumberOfSuggestions => Issues.Count(x => x.Severity == Severity.Suggestion);

        public string ShowErrorsButtonText
        {
            get
            {
                // The singular word is chosen only for a count of exactly one. For example, 0 or 2
                // errors give the plural word. The template gets the count as its first argument
                // and the word as its second.
                var subPart = PotentialNumberOfErrors == 1 ? Translations.ErrorSingular : Translations.ErrorPlural;
                return string.Format(Translations.ActiveToggleButton, PotentialNumberOfErrors, subPart);
            }
        }

        public string ShowWarningsButtonText
        {
            get
            {
                var subPart = PotentialNumberOfWarnings == 1 ? Translations.WarningSingular : Translations.WarningPlural;
                return string.Format(Translations.ActiveToggleButton, PotentialNumberOfWarnings, subPart);
            }
        }

        public string ShowSuggestionsButtonText
        {
            get
            {
                var subPart = PotentialNumberOfSuggestions == 1 ? Translations.SuggestionSingular : Translations.SuggestionPlural;
                return string.Format(Translations.ActiveToggleButton, PotentialNumberOfSuggestions, subPart);
            }
        }

        private void InitializeSettings()
        {
            ShowErrors = _settingsProvider.LoadSetting<bool>("Errors.ShowErrors");
            ShowWarnings = _settingsProvider.LoadSetting<bool>("Errors.ShowWarnings");
            ShowSuggestions = _settingsProvider.LoadSetting<bool>("Errors.ShowSuggestions");
        }

        private void SolutionOpened(SolutionOpenedMessage message)
        {
            // A newly opened solution starts with an empty list; issues only arrive with later
            // validation or export messages.
            Issues.Clear();
            Solution = message.Solution;
        }

        private void SolutionClosed(SolutionClosedMessage message)
        {
            Issues.Clear();
            Solution = null;
        }

        private void SolutionValidated(SolutionValidatedMessage message)
        {
            // Validation replaces the whole list, including any export issues added earlier.
            Issues.Clear();
            foreach (var issue in message.Issues)
            {
                Issues.Add(new ValidationIssueViewModel(issue, _fileOpener, _dockManager, _windowPresenter, _presenter));
            }
            // Adding items does not refresh the count labels, so their change notifications are
            // raised here by hand.
            RaiseSeverityPropertyChanged();
        }

        private void SolutionExported(SolutionExportedMessage message)
        {
            // Export issues are appended without clearing. They stay next to the current
            // validation results until the next validation, open or close.
            foreach (var issue in message.Issues)
            {
                Issues.Add(new ExportIssueViewModel(issue));
            }
            RaiseSeverityPropertyChanged();
        }

        private void RaiseSeverityPropertyChanged()
        {
            RaisePropertyChanged(nameof(ShowErrorsButtonText));
            RaisePropertyChanged(nameof(ShowWarningsButtonText));
            RaisePropertyChanged(nameof(ShowSuggestionsButtonText));
        }

        private void ApplyFilter()
        {
            // Assigning a new Filter makes the view re-evaluate every item against it.
            CollectionView.Filter = GetFilter(SearchString);
        }

        private Predicate<object>? GetFilter(string filter)
        {
            // With no search text and every severity shown, a null filter lets the view show all
            // items without calling any predicate.
            if (string.IsNullOrEmpty(filter) && ShowErrors && ShowWarnings && ShowSuggestions)
                return null;

            // The predicate keeps the search text from when it was built, but reads the toggles
            // each time it runs. For example, with warnings hidden and the search "ab", every
            // warning is hidden. An error whose Code is "XAB1" is kept, because matching ignores
            // case.
            return item =>
            {
                if (item is IssueViewModel issue)
                {
                    if (issue.Severity == Severity.Error && ShowErrors == false) return false;
                    if (issue.Severity == Severity.Warning && ShowWarnings == false) return false;
                    if (issue.Severity == Severity.Suggestion && ShowSuggestions == false) return false;

                    return issue.MatchesFilter(filter);
                }
                // Items that are not issue rows are never hidden.
                return true;
            };
        }
    }
}
