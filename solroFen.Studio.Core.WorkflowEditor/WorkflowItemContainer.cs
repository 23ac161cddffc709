using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Wraps one item of the editor on its canvas. X and Y are the item's model position; on the
/// canvas the container sits at that position less the editor's ItemOffset, the top-left corner of
/// all items.
/// </summary>
public class WorkflowItemContainer : ContentControl
{
    private readonly WorkflowEditor _editor;
    private IWorkflowItemViewModel? _item;

    static WorkflowItemContainer()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(WorkflowItemContainer), new FrameworkPropertyMetadata(typeof(WorkflowItemContainer)));
    }

    public WorkflowItemContainer(WorkflowEditor editor)
    {
        _editor = editor;
        DataContextChanged += Container_DataContextChanged;
    }

    public double X => _item?.Position.X ?? 0;

    public double Y => _item?.Position.Y ?? 0;

    public void UpdatePosition()
    {
        Canvas.SetLeft(this, X - _editor.ItemOffset.X);
        Canvas.SetTop(this, Y - _editor.ItemOffset.Y);
    }

    private void Container_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (_item is INotifyPropertyChanged oldItem)
        {
            PropertyChangedEventManager.RemoveHandler(oldItem, Item_PropertyChanged, string.Empty);
        }

        _item = e.NewValue as IWorkflowItemViewModel;

        if (_item is INotifyPropertyChanged newItem)
        {
            PropertyChangedEventManager.AddHandler(newItem, Item_PropertyChanged, string.Empty);
        }

        UpdatePosition();
    }

    /// <summary>
    /// A moved or resized item may change the bounds of all items, so the editor measures them
    /// again; that also places this container.
    /// </summary>
    private void Item_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(IWorkflowItemViewModel.Position) or nameof(IWorkflowItemViewModel.Width)
            or nameof(IWorkflowItemViewModel.Height))
        {
            UpdatePosition();
            _editor.UpdateDimension();
        }
    }
}
