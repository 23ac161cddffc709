using solroFen.Studio.Core.Contract.Controls;
using System.Windows;

namespace solroFen.Studio.Core.Contract.Wizard
{
	/// <summary>
	/// Shows the pages of the <see cref="WizardViewModel"/> set as DataContext, with Back, Next,
	/// action and Cancel buttons, and closes when the view model asks for it. ShowDialog returns
	/// true when the wizard finished with its action.
	/// </summary>
	public class WizardWindow : StudioWindow
	{
		static WizardWindow()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(WizardWindow), new FrameworkPropertyMetadata(typeof(WizardWindow)));
		}

		public WizardWindow()
		{
			DataContextChanged += WizardWindow_DataContextChanged;
		}

		private void WizardWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (e.OldValue is WizardViewModel oldViewModel)
			{
				oldViewModel.CloseRequested -= ViewModel_CloseRequested;
			}

			if (e.NewValue is WizardViewModel newViewModel)
			{
				newViewModel.CloseRequested += ViewModel_CloseRequested;
			}
		}

		private void ViewModel_CloseRequested(object? sender, bool result)
		{
			if (sender is WizardViewModel viewModel)
			{
				viewModel.CloseRequested -= ViewModel_CloseRequested;
			}

			// Wizards are shown with ShowDialog; setting the result closes the window.
			DialogResult = result;
		}
	}
}
