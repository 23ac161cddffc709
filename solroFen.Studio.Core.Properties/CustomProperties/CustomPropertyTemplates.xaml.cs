/*
 * Handles the Edit and Delete menu items in the custom property templates: each finds the row view
 * model through the DataContext of the menu item's templated parent and runs its manager's edit or
 * remove command with it. A handler does nothing when the sender, the parent, the data context or
 * the command's CanExecute does not fit.
 */
using System.Windows;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Properties.CustomProperties
{
    public partial class CustomPropertyTemplates : ResourceDictionary
    {
        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            if (sender is not MenuItem menuItem)
                return;

            if (menuItem.TemplatedParent is not FrameworkElement parent)
                return;

            if (parent.DataContext is not CustomPropertyViewModel viewModel)
                return;

            if (!viewModel.Manager.EditCommand.CanExecute(viewModel))
                return;

            viewModel.Manager.EditCommand.Execute(viewModel);
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            if (sender is not MenuItem menuItem)
                return;

            if (menuItem.TemplatedParent is not FrameworkElement parent)
                return;

            if (parent.DataContext is not CustomPropertyViewModel viewModel)
                return;

            if (!viewModel.Manager.RemoveCommand.CanExecute(viewModel))
                return;

            viewModel.Manager.RemoveCommand.Execute(viewModel);
        }
    }
}
