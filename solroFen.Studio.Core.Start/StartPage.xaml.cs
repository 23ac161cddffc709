/*
 * Code-behind for the start page. It binds the page to its StartPageViewModel, maps the Return key
 * to the continue command, and forwards create and import clicks to the StartWizardViewModel set
 * as the hosting window's DataContext.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Controls;
using System.Windows;
using System.Windows.Input;

namespace solroFen.Studio.Core.Start
{
    public partial class StartPage : WizardPage
    {
        private readonly StartPageViewModel _viewModel;

        public StartPage(StartPageViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
        }

        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                _viewModel.ContinueCommand.Execute(null);
                // Marking the event handled keeps the Return key from being processed further
                // after the command runs.
                e.Handled = true;
            }
        }

        private void CreateProject_Click(object sender, RoutedEventArgs e)
        {
            // If the hosting window's DataContext is not a StartWizardViewModel, the click has no
            // effect.
            if (
                Window.GetWindow(this).DataContext
                is StartWizardViewModel wizardViewModel
            )
            {
                wizardViewModel.GoToCreateProjectPage();
            }
        }

        private void ImportProject_Click(object sender, RoutedEventArgs e)
        {
            if (
                Window.GetWindow(this).DataContext
                is StartWizardViewModel wizardViewModel
            )
            {
                wizardViewModel.GoToImportProjectPage();
            }
        }
    }
}
