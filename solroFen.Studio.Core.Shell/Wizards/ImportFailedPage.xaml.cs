/*
 * Wizard page whose XAML binds to an ImportFinishedPageViewModel passed in at construction as its
 * data context.
 */
using solroFen.Studio.Core.Contract.Controls;

namespace solroFen.Studio.Core.Shell.Wizards
{
    public partial class ImportFailedPage : WizardPage
    {
        public ImportFailedPage(ImportFinishedPageViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
