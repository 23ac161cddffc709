/*
 * List view that binds the Delete command: it is enabled while any row is selected and passes the
 * selected items to RemoveCommand when the data context is a ListPropertyViewModel, doing nothing
 * otherwise.
 */
using System.Windows.Input;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Controls;

namespace solroFen.Studio.Core.Properties
{
    public class PropertyListView : StudioListView
    {
        public PropertyListView()
        {
            CommandBindings.Add(
                new CommandBinding(ApplicationCommands.Delete, OnDelete, CanDelete));
        }

        private void OnDelete(object? sender, ExecutedRoutedEventArgs e)
        {
            if (DataContext is ListPropertyViewModel vm)
            {
                vm.RemoveCommand.Execute(SelectedItems);
            }
        }

        private void CanDelete(object? sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SelectedItems.Count > 0;
        }
    }
}
