using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace solroFen.Studio.Core.WorkflowEditor.Adorners;

public class StudioThumb : Thumb
{
    /// <summary>
    /// No style gives the handles a size, and an adorner cannot arrange a thumb without one.
    /// </summary>
    public StudioThumb()
    {
        Width = 10;
        Height = 10;
    }

    /// <summary>
    /// In order to follow the Mouse Drag rule of "A Mouse Down - A Mouse Undo" and "A Mouse Up - A Mouse Redo"
    /// Our Dragging Thumbs needs to end their undo groups after binding
    /// This property marks which Thumbs end their undo group
    /// </summary>
    public bool ShouldEndUndoGroup
    {
        get;
        set;
    }

    /// <summary>
    /// Programmatically fires the Mouse Down Event
    /// </summary>
    public void StartDragging(bool shouldEndUndoGrouping = false)
    {
        // The flag is set before the event is raised, so handlers of the press see the requested
        // value.
        this.ShouldEndUndoGroup = shouldEndUndoGrouping;

        // A synthetic left-button press with timestamp 0 lets a drag begin without a physical
        // click.
        RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left)
        {
            RoutedEvent = Mouse.MouseDownEvent,
            Source = this
        });
    }
}
