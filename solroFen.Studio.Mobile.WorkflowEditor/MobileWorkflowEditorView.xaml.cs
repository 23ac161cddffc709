using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.WorkflowEditor
{
    /// <summary>
    /// The document of a mobile workflow: the workflow editor control over the editor's view model.
    /// It handles the Create commands of the mobile workflow (at the mouse or the middle of the view),
    /// deleting the selection and dropping toolbox entries.
    /// </summary>
    public partial class MobileWorkflowEditorView : UserControl
    {
        /// <summary>
        /// One routed command per Create command id; the component registers them under their ids.
        /// </summary>
        public static IReadOnlyDictionary<string, RoutedCommand> Commands { get; } =
            MobileItemCreator.CommandIds.Concat(MobileWorkflowEditorViewModel.ChildCommandIds)
                .ToDictionary(id => id, id => new RoutedCommand(id, typeof(MobileWorkflowEditorView)));

        public MobileWorkflowEditorView(MobileWorkflowEditorViewModel viewModel)
        {
            InitializeComponent();

            ViewModel = viewModel;
            DataContext = viewModel;

            foreach (var id in MobileItemCreator.CommandIds)
            {
                CommandBindings.Add(new CommandBinding(Commands[id],
                    (_, e) => ViewModel.CreateItem(id, Editor.GetMouseOrViewPortCenter(e)),
                    (_, e) => e.CanExecute = ViewModel.Workflow != null));
            }

            foreach (var id in MobileWorkflowEditorViewModel.ChildCommandIds)
            {
                CommandBindings.Add(new CommandBinding(Commands[id],
                    (_, _) => ViewModel.CreateChild(id),
                    (_, e) => e.CanExecute = ViewModel.CanCreateChild(id)));
            }
        }

        public MobileWorkflowEditorViewModel ViewModel { get; }

        private void CanDelete(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.CanDelete();
        }

        private void Delete(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.Delete();
        }

        private void View_DragOver(object sender, DragEventArgs e)
        {
            e.Effects = e.Data.GetData(DataFormats.Serializable) is WorkflowItemData ? DragDropEffects.Copy : DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        /// A toolbox entry dropped on the editor adds its item where it was dropped.
        /// </summary>
        private void View_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(DataFormats.Serializable) is not WorkflowItemData data || Editor.Content == null)
                return;

            var position = e.GetPosition(Editor.Content);
            ViewModel.AddItem(data, new Point(position.X + Editor.ItemOffset.X, position.Y + Editor.ItemOffset.Y));
            e.Handled = true;
        }
    }
}
