/*
 * Hosts the translations grid for a TranslationsViewModel, sorts its rows ascending and copies the
 * view model's column objects into the DataGrid.
 */
using solroFen.Studio.Core.Localization.Properties;
using System.ComponentModel;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Localization
{
    public partial class Translations : UserControl
    {
        public Translations(TranslationsViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            DataGrid.Items.SortDescriptions.Add(new SortDescription(Properties.Resources.Name, ListSortDirection.Ascending));
            // DataGrid.Columns cannot be bound, so the grid follows the view model's columns,
            // which are rebuilt whenever the languages change.
            UpdateColumns(viewModel);
            viewModel.Columns.CollectionChanged += (sender, e) => UpdateColumns(viewModel);
        }

        private void UpdateColumns(TranslationsViewModel viewModel)
        {
            // Each Clear or Add on the view model's Columns rebuilds the whole grid column list,
            // so its order always matches.
            DataGrid.Columns.Clear();
            foreach (DataGridColumn column in viewModel.Columns)
            {
                DataGrid.Columns.Add(column);
            }
        }
    }
}
