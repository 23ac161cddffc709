/*
 * Wizard page whose XAML binds to an ImportFinishedPageViewModel supplied at construction as its
 * data context.
 */
using solroFen.Studio.Core.Contract.Controls;

namespace solroFen.Studio.Core.Shell.Wizards
{
    public partial class ImportSucceededPage : WizardPage
    {
        public ImportSucceededPage(ImportFinishedPageViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
