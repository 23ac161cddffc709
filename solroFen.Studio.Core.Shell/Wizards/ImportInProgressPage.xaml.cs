/*
 * Code-behind that only loads the page's XAML; unlike the finished pages, it sets no data context
 * of its own.
 */
using solroFen.Studio.Core.Contract.Controls;

namespace solroFen.Studio.Core.Shell.Wizards
{
    /// <summary>
    /// Interaction logic for ImportInProgressPage.xaml
    /// </summary>
    public partial class ImportInProgressPage : WizardPage
    {
        public ImportInProgressPage()
        {
            InitializeComponent();
        }
    }
}
