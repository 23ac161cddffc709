using solroFen.Studio.Core.Contract.Commands;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows.Input;
using Translations = solroFen.Studio.Core.Contract.Resources.Translations;

namespace solroFen.Studio.Core.Contract.Wizard
{
	/// <summary>
	/// Drives a <see cref="WizardWindow"/>: the pages, the current one, and the Back, Next and
	/// action buttons. Going next from the last page, or the action button, runs
	/// <see cref="ExecuteAction"/> and closes the wizard with a positive result.
	/// </summary>
	public class WizardViewModel : ObservableObject
	{
		private int _currentIndex = -1;
		private Page? _currentPage;
		private string _actionButtonText = string.Empty;
		private string _nextButtonText = string.Empty;

		public WizardViewModel()
		{
			Pages.CollectionChanged += Pages_CollectionChanged;

			NextCommand = new Command(GoNext, CanGoNext);
			BackCommand = new Command(GoBack, () => CanGoBack);
			ActionCommand = new Command(() =>
			{
				ExecuteAction();
				Close(true);
			}, IsCurrentPageValid);
		}

		/// <summary>
		/// Asks the window to close; the argument is its dialog result.
		/// </summary>
		public event EventHandler<bool>? CloseRequested;

		public ObservableCollection<Page> Pages { get; } = new();

		/// <summary>
		/// Gets the page shown; null before a page was chosen.
		/// </summary>
		public Page? CurrentPage
		{
			get => _currentPage;
			private set => SetProperty(ref _currentPage, value);
		}

		/// <summary>
		/// Gets or sets the index of the page shown; setting it shows that page and calls
		/// <see cref="OnCurrentPageChanged"/>. -1 before a page was chosen.
		/// </summary>
		public int CurrentIndex
		{
			get => _currentIndex;
			set
			{
				var oldPage = CurrentPage;
				var newPage = value >= 0 && value < Pages.Count ? Pages[value] : null;
				if (_currentIndex == value && ReferenceEquals(oldPage, newPage))
				{
					return;
				}

				_currentIndex = value;
				RaisePropertyChanged();
				CurrentPage = newPage;
				OnCurrentPageChanged(oldPage, newPage);
			}
		}

		/// <summary>
		/// Gets or sets the caption of the action button; the button is hidden while it is empty.
		/// </summary>
		public string ActionButtonText
		{
			get => _actionButtonText;
			set
			{
				if (SetProperty(ref _actionButtonText, value ?? string.Empty))
				{
					RaisePropertyChanged(nameof(IsActionButtonVisible));
				}
			}
		}

		/// <summary>
		/// Gets or sets the caption of the Next button; empty shows the default caption.
		/// </summary>
		public string NextButtonText
		{
			get => _nextButtonText;
			set
			{
				if (SetProperty(ref _nextButtonText, value ?? string.Empty))
				{
					RaisePropertyChanged(nameof(NextButtonCaption));
				}
			}
		}

		public string NextButtonCaption => string.IsNullOrEmpty(NextButtonText) ? Translations.NextAccessText : NextButtonText;

		public bool IsActionButtonVisible => !string.IsNullOrEmpty(ActionButtonText);

		public bool CanGoBack => CurrentIndex > 0;

		/// <summary>
		/// Gets a value indicating whether a page follows the current one.
		/// </summary>
		public bool HasNextPage => CurrentIndex >= 0 && CurrentIndex < Pages.Count - 1;

		public ICommand NextCommand { get; }

		public ICommand BackCommand { get; }

		public ICommand ActionCommand { get; }

		/// <summary>
		/// Shows the page, adding it at the end first if it is not one of the pages yet.
		/// </summary>
		public void GoToPage(Page page)
		{
			if (!Pages.Contains(page))
			{
				Pages.Add(page);
			}

			CurrentIndex = Pages.IndexOf(page);
		}

		/// <summary>
		/// Shows the next page; on the last page it runs the action and closes the wizard. Does
		/// nothing while the current page is not valid.
		/// </summary>
		public virtual void GoNext()
		{
			if (!IsCurrentPageValid())
			{
				return;
			}

			if (HasNextPage)
			{
				CurrentIndex++;
				return;
			}

			ExecuteAction();
			Close(true);
		}

		public virtual void GoBack()
		{
			if (CanGoBack)
			{
				CurrentIndex--;
			}
		}

		/// <summary>
		/// Produces the result of the wizard; runs before the wizard closes with a positive result.
		/// </summary>
		public virtual void ExecuteAction()
		{
		}

		/// <summary>
		/// Closes the wizard; false means cancelled.
		/// </summary>
		public void Close(bool result)
		{
			CloseRequested?.Invoke(this, result);
		}

		protected virtual void OnCurrentPageChanged(Page? oldPage, Page? newPage)
		{
			RaiseNavigationChanged();
		}

		private bool CanGoNext() => IsCurrentPageValid();

		private bool IsCurrentPageValid() => CurrentPage?.DataContext is not IValidatingWizardPage { IsValid: false };

		private void Pages_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
		{
			// Pages added or removed around the current page move its index, not the page shown.
			if (CurrentPage != null && Pages.Contains(CurrentPage))
			{
				_currentIndex = Pages.IndexOf(CurrentPage);
			}

			RaiseNavigationChanged();
		}

		private void RaiseNavigationChanged()
		{
			RaisePropertyChanged(nameof(CanGoBack));
			RaisePropertyChanged(nameof(HasNextPage));
		}
	}
}
