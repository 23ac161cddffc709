/*
 * Wraps one stored HistoryItem for the start page. It exposes the item's name, directory,
 * last-opened time, pin state and a time-based group, plus commands that hand removal and opening
 * back to the owning StartPageViewModel. Pinning writes through to the stored item, saves the
 * whole history and refreshes the parent's view so that grouping and sorting update. Search
 * filtering matches either the file name or the directory part of Id.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Contract.Searching;
using solroFen.Studio.Core.Start.Resources.Translations;
using System.Globalization;
using System.IO;

namespace solroFen.Studio.Core.Start
{
    public class HistoryItemViewModel : ObservableObject, ISearchable
    {
        private bool _isPinned;
        private readonly StartPageViewModel _startPageViewModel;
        private readonly IFileSystem _fileSystem;

        public HistoryItem HistoryItem { get; }

        public string Id { get; }

        /// <summary>
        /// Despite the name, this returns the directory of Id rather than the path without its
        /// extension. For example, C:\src\App.sln gives C:\src. A null result becomes empty.
        /// </summary>
        public string PathWhithoutExtension => Path.GetDirectoryName(Id) ?? string.Empty;

        public DateTime LastOpened { get; }

        public string LastOpenedAsString => LastOpened.ToString(CultureInfo.CurrentCulture);

        public bool IsPinned
        {
            get => _isPinned;
            set
            {
                // SetProperty returns true only when the value actually changes, so setting the
                // same value skips the save and the refresh. HistoryGroup depends on IsPinned, so
                // it is announced as well.
                if(SetProperty(ref _isPinned, value))
                {
                    RaisePropertyChanged(nameof(HistoryGroup));
                    // The stored item is updated before SaveHistory so that the saved data
                    // contains the new pin state.
                    HistoryItem.IsPinned = value;
                    _startPageViewModel.SaveHistory();
                    _startPageViewModel.RefreshCollectionView();
                }
            }
        }

        public string SolutionName => Path.GetFileName(Id);

        /// <summary>
        /// The checks run in order and the first match wins, so a pinned item never appears under a
        /// date group. Today and Yesterday compare calendar dates, while the later buckets use
        /// elapsed time since LastOpened.
        /// </summary>
        public HistoryGroup HistoryGroup
        {
            get
            {
                if (IsPinned)
                {
                    return HistoryGroup.Pinned;
                }

                if(DateTime.Today == LastOpened.Date)
                {
                    return HistoryGroup.Today;
                }

                if (DateTime.Today.AddDays(-1) == LastOpened.Date)
                {
                    return HistoryGroup.Yesterday;
                }

                // This is a rolling window, not a calendar week. An item opened 5 days ago lands
                // here, while one opened 8 days ago falls through to ThisMonth (at most 30 days),
                // and anything older goes to Older.
                if((DateTime.Now - LastOpened).TotalDays <= 7)
                {
                    return HistoryGroup.ThisWeek;
                }

                if((DateTime.Now - LastOpened).TotalDays <= 30)
                {
                    return HistoryGroup.ThisMonth;
                }

                return HistoryGroup.Older;
            }
        }

        public Command RemoveSolutionCommand { get; }
    
        public Command PinCommand { get; }

        public Command OpenSolutionCommand { get; }

        public Command OpenSolutionInFileSystemCommand { get; }

        public HistoryItemViewModel(HistoryItem historyItem, StartPageViewModel parent, IFileSystem fileSystem)
        {
            Id = historyItem.Id;
            LastOpened = historyItem.LastOpened;
            // The backing field is set directly so that construction does not trigger the setter's
            // save and view refresh.
            _isPinned = historyItem.IsPinned;
            HistoryItem = historyItem;
            _startPageViewModel = parent;
            _fileSystem = fileSystem;

            RemoveSolutionCommand = new Command(RemoveSolution);
            PinCommand = new Command(TogglePin);
            OpenSolutionCommand = new Command(OpenSolution);
            OpenSolutionInFileSystemCommand = new Command(OpenSolutionInFileSystem);
        }

        private void RemoveSolution()
        {
            _startPageViewModel.RemoveHistoryItem(this);
        }

        private void TogglePin()
        {
            IsPinned = !IsPinned;
        }

        private void OpenSolution()
        {
            _startPageViewModel.OpenSolutionFromRecents(this);
        }

        /// <summary>
        /// Tries to open Id through the file system. If that fails, it asks whether to drop the
        /// entry and removes it only when the primary (Yes) button is chosen.
        /// </summary>
        private async void OpenSolutionInFileSystem()
        {
            bool isOpened = _fileSystem.Open(Id);

            if (isOpened)
            {
                return;
            }

            ContentDialog contentDialog = new()
            {
                Title = Translations.RemoveSolutionQuestion,
                Content = string.Format(Translations.SolutionNotFoundMessage, SolutionName),
                PrimaryButtonText = Translations.Yes,
                CloseButtonText = Translations.No
            };

            ContentDialogResult contentDialogResult = await contentDialog.ShowAsync();

            if (contentDialogResult == ContentDialogResult.Primary)
            {                                                                                 
                RemoveSolution();
            }
        }

        /// <summary>
        /// This is a case-insensitive ordinal substring match on the name or the directory. An
        /// empty filter matches every item.
        /// </summary>
        public bool MatchesFilter(string filter)
        {
            return SolutionName.Contains(filter, StringComparison.OrdinalIgnoreCase) ||
                   PathWhithoutExtension.Contains(filter, StringComparison.OrdinalIgnoreCase);
        }
    }
}
