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
            // Rows start sorted ascending by key, matching the SortDirection shown on the key
            // column.
            DataGrid.Items.SortDescriptions.Add(new SortDescription(Properties.Resources.Name, ListSortDirection.Ascending));
        }
    }
}
