/*
 * Backs the start page. It loads the stored solution history into HistoryItemViewModel children,
 * then groups and sorts them through the collection view. User choices become ResultBase values
 * passed to the close action: ContinueResult, or OpenResult carrying a path. Children report
 * removals and pin changes back through RemoveHistoryItem, SaveHistory and RefreshCollectionView,
 * and every change is persisted through History.Default.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Shell.Properties;
using solroFen.Studio.Core.Start.Results;
using solroFen.Studio.Core.Start.Resources.Translations;
using System.Windows;

namespace solroFen.Studio.Core.Start
{
    public class StartPageViewModel : HierarchyObject<HistoryItemViewModel>
    {
        private readonly IDialogPresenter _dialogPresenter;
        private readonly ISolutionOpener _solutionOpener;
        private readonly IFileSystem _fileSystem;
        private readonly Action<ResultBase> _closeAction;

        /// <summary>
        /// Inside the startup WizardWindow the page shows the product name; otherwise it shows the
        /// restart title. A null from either source becomes an empty string.
        /// </summary>
        public string PageTitle => (Application.Current.MainWindow is WizardWindow ? System.Windows.Forms.Application.ProductName : Translations.PageTitleAtRestart) ?? string.Empty;

        public Visibility IsContinueButtonVisible => Application.Current.MainWindow is WizardWindow ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Only RemoveHistoryItem raises a change for this property, so the view re-reads it after
        /// removals.
        /// </summary>
        public bool IsHistoryEmpty => Items.Count < 1;

        public Command ContinueCommand { get; }

        public Command<HistoryItemViewModel> OpenSolutionFromRecentsCommand { get; }

        public Command OpenSolutionFromFileCommand { get; }

        public StartPageViewModel(
            IDialogPresenter dialogPresenter,
            ISolutionOpener solutionOpener,
            IFileSystem fileSystem,
            Action<ResultBase> closeAction
        )
        {
            _dialogPresenter = dialogPresenter;
            _solutionOpener = solutionOpener;
            _fileSystem = fileSystem;
            _closeAction = closeAction;

            ConvertHistoryItemsToViewModels();
            AddGroupAndSortDescriptions();

            ContinueCommand = new Command(ContinueWithoutCode);
            OpenSolutionFromRecentsCommand = new Command<HistoryItemViewModel>(OpenSolutionFromRecents);
            OpenSolutionFromFileCommand = new Command(OpenSolutionFromFile);
        }

        private void ConvertHistoryItemsToViewModels()
        {
            // Starting from an empty array means a missing history produces no items instead of a
            // null enumeration.
            IEnumerable<Contract.Internal.Repositories.HistoryItem> historyItems = Array.Empty<Contract.Internal.Repositories.HistoryItem>();
            if (History.Default.SolutionHistory is not null)
            {
                historyItems = History.Default.SolutionHistory;
            }

            foreach (Contract.Internal.Repositories.HistoryItem historyItem in historyItems)
            {
                Items.Add(new HistoryItemViewModel(historyItem, this, _fileSystem));
            }
        }

        private void AddGroupAndSortDescriptions()
        {
            // Grouping uses the property name as a string, so it must match
            // HistoryItemViewModel.HistoryGroup exactly.
            CollectionView.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription("HistoryGroup"));
            // The custom sort and live updates are set only when the view is a ListCollectionView.
            // Otherwise items are grouped but keep their load order.
            if (CollectionView is System.Windows.Data.ListCollectionView listCollectionView)
            {
                listCollectionView.CustomSort = new HistoryItemComparer();
                listCollectionView.IsLiveGrouping = true;
                listCollectionView.IsLiveSorting = true;
            }
        }

        internal void RefreshCollectionView()
        {
            CollectionView.Refresh();
        }

        internal void RemoveHistoryItem(HistoryItemViewModel historyItemViewModel)
        {
            // The item is removed from both the displayed list and the stored history before
            // saving, so both stay in step. The empty flag is raised last so that the view sees
            // the new count.
            Items.Remove(historyItemViewModel);
            History.Default.SolutionHistory.Remove(historyItemViewModel.HistoryItem);
            SaveHistory();
            RaisePropertyChanged(nameof(IsHistoryEmpty));
        }

        internal void SaveHistory()
        {
            History.Default.Save();
        }

        private void ContinueWithoutCode()
        {
            _closeAction(new ContinueResult());
        }

        private void OpenSolutionFromFile()
        {
            // A null path means no file was chosen, so the page stays open.
            string? solutionFilePath = _dialogPresenter.ShowSolutionSelectionDialog();

            if (solutionFilePath is null)
            {
                return;
            }

            _closeAction(new OpenResult(solutionFilePath));
        }

        /// <summary>
        /// A null argument, such as a missing command parameter, is ignored. When the opener
        /// accepts the path, the page closes with an OpenResult. Otherwise the user is asked
        /// whether to drop the entry, and it is removed only on the primary (Yes) answer.
        /// </summary>
        internal async void OpenSolutionFromRecents(HistoryItemViewModel? historyItemViewModel)
        {
            if (historyItemViewModel is null)
            {
                return;
            }

            string solutionPath = historyItemViewModel.Id;

            if (_solutionOpener.CanOpenSolution(solutionPath))
            {
                _closeAction(new OpenResult(solutionPath));
            }
            else
            {
                ContentDialog contentDialog = new()
                {
                    Title = Translations.RemoveSolutionQuestion,
                    Content = string.Format(Translations.SolutionNotFoundMessage, historyItemViewModel.SolutionName),
                    PrimaryButtonText = Translations.Yes,
                    CloseButtonText = Translations.No
                };

                ContentDialogResult contentDialogResult = await contentDialog.ShowAsync();

                if (contentDialogResult == ContentDialogResult.Primary)
                {
                    RemoveHistoryItem(historyItemViewModel);
                }
            }
        }
    }
}
