/*
 * Shows the issue list bound to the injected ErrorWindowViewModel. When a grid row is
 * double-clicked and it holds a validation issue, the row's navigation action runs and the click
 * is marked handled.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.Errors
{
    public partial class ErrorWindow : UserControl
    {
        public ErrorWindow(ErrorWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is not DataGrid dataGrid) return;
            if (dataGrid.SelectedItem is not ValidationIssueViewModel issue) return;
            issue.ExecuteAction();
            e.Handled = true;
        }
    }
}
