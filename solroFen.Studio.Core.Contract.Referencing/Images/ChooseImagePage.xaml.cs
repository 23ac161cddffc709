using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Referencing.Images;

public partial class ChooseImagePage
{
    internal ChooseImagePage(ChooseImagePageViewModel viewModel)
    {
        InitializeComponent();
        SearchBox.Focus();
        DataContext = viewModel;

        // The list shows the entry the view model starts with as selected.
        ListView.SelectedItem = viewModel.Items.FirstOrDefault(i => i.IsSelected);
        ListView.ScrollIntoView(ListView.SelectedItem);
    }

    /// <summary>
    /// Keeps each item's IsSelected in step with the list; the wizard reads IsSelected.
    /// </summary>
    private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        foreach (var item in e.RemovedItems.OfType<ImageViewModel>())
        {
            item.IsSelected = false;
        }

        foreach (var item in e.AddedItems.OfType<ImageViewModel>())
        {
            item.IsSelected = true;
        }
    }

    private void ListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        if (DataContext is ChooseImagePageViewModel viewModel)
        {
            viewModel.ConfirmCurrentSelection();
            e.Handled = true;
        }
    }
}
