/*
 * Puts four square handles on the corners of a UI element and resizes it as they are dragged. Each
 * handle's drag-delta handler sets the element's Width and Height and shifts the Position of the
 * IWorkflowItemViewModel in its DataContext, so that, before any flip, the edges opposite the
 * dragged corner stay in place. The flip flags and last-delta fields are shared by all four
 * handlers and carry state between delta events. The drag-completed handler clears that state and
 * asks the view model to resize its model.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Media;

namespace solroFen.Studio.Core.WorkflowEditor.Adorners;




/// <summary>
/// Represents an adorner that provides logic for resizing
/// a UIElement.
/// </summary>
public class ResizeAdorner : Adorner
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the ResizeAdorner class.
    /// </summary>
    /// <param name="adornedElement">
    /// The element being adorned.
    /// </param>
    public ResizeAdorner(UIElement adornedElement)
        : base(adornedElement)
    {
        // The collection is parented to this adorner; the visual-child overrides below expose its
        // contents to WPF layout and rendering.
        _visuals = new VisualCollection(this);

        // Each handle is 10 by 10 units with a diagonal cursor matching its corner, and all four
        // share one DragCompleted handler.
        _topleft = new Thumb { Width = 10, Height = 10, Cursor = Cursors.SizeNWSE };
        _topleft.DragDelta += Topleft_DragDelta;
        _topleft.DragCompleted += DragCompleted;

        _topright = new Thumb { Width = 10, Height = 10, Cursor = Cursors.SizeNESW };
        _topright.DragDelta += Topright_DragDelta;
        _topright.DragCompleted += DragCompleted;

        _bottomleft = new Thumb { Width = 10, Height = 10, Cursor = Cursors.SizeNESW };
        _bottomleft.DragDelta += Bottomleft_DragDelta;
        _bottomleft.DragCompleted += DragCompleted;

        _bottomright = new Thumb { Width = 10, Height = 10, Cursor = Cursors.SizeNWSE };
        _bottomright.DragDelta += Bottomright_DragDelta;
        _bottomright.DragCompleted += DragCompleted;

        // The order sets the indices GetVisualChild returns: 0 top-left, 1 top-right, 2
        // bottom-left, 3 bottom-right.
        _visuals.Add(_topleft);
        _visuals.Add(_topright);
        _visuals.Add(_bottomleft);
        _visuals.Add(_bottomright);
    }
    #endregion

    #region Protected Methods (Overrides)

    protected override Visual GetVisualChild(int index)
    {
        return _visuals[index];
    }

    protected override int VisualChildrenCount
    {
        get
        {
            return _visuals.Count;
        }
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        // Each handle is centred on its corner by offsetting half its size, so the 10-unit
        // top-left handle spans -5 to 5 on both axes.
        _topleft.Arrange(new Rect(
            -_topleft.Width/2,
            -_topleft.Height/2,
            _topleft.Width,
            _topleft.Height));

        // Right and bottom corners use the adorned element's DesiredSize, not finalSize; for a
        // desired width of 120 the top-right handle starts at x = 115.
        _topright.Arrange(new Rect(
            AdornedElement.DesiredSize.Width - _topright.Width / 2,
            -_topright.Height / 2,
            _topright.Width,
            _topright.Height));

        _bottomleft.Arrange(new Rect(
            -_bottomleft.Width/2,
            AdornedElement.DesiredSize.Height - _bottomleft.Height/2, 
            _bottomleft.Width,
            _bottomleft.Height));

        _bottomright.Arrange(new Rect(
            AdornedElement.DesiredSize.Width - _bottomright.Width / 2,
            AdornedElement.DesiredSize.Height - _bottomright.Height / 2,
            _bottomright.Width,
            _bottomright.Height));

        return base.ArrangeOverride(finalSize);
    }

    /// <summary>
    /// Ends a drag from any handle by clearing the shared flip and delta state, so the next drag
    /// starts unflipped.
    /// </summary>
    private void DragCompleted(object sender, DragCompletedEventArgs e)
    {
        _flipX = false;
        _flipY = false;
        _oldDX = 0;
        _oldDY = 0;

        // The reset above still happens when these checks exit early.
        if (AdornedElement is not FrameworkElement adorned)
            return;

        if (adorned.DataContext is not IWorkflowItemViewModel item)
            return;

        item.ResizeModel();
    }

    /// <summary>
    /// Whether a size on that axis went below zero during the current drag, meaning the dragged
    /// edge now acts on the other side.
    /// </summary>
    private bool _flipX;
    private bool _flipY;
    /// <summary>
    /// Delta last applied on each axis while flipped; zero whenever the axis is not flipped.
    /// </summary>
    private double _oldDX;
    private double _oldDY;

    /// <summary>
    /// Top-left handle: unflipped, the left edge follows the drag, e.g. width 100 and dx 30 move
    /// Position.X right by 30 and give width 70. Y and Height are handled the same way.
    /// </summary>
    private void Topleft_DragDelta(object sender, DragDeltaEventArgs e)
    {
        if (AdornedElement is not FrameworkElement adorned)
            return;

        if (adorned.DataContext is not IWorkflowItemViewModel item)
            return;

        var dx = e.HorizontalChange;
        var dy = e.VerticalChange;

        double width;
        if (_flipX)
        {
            // While flipped, only the change since the previous delta is added, and the current
            // delta is kept for the next event.
            width = adorned.Width + (dx - _oldDX);
            _oldDX = dx;
        }
        else
        {
            item.Position = new Point(item.Position.X + dx, item.Position.Y);
            width = adorned.Width - dx;
        }

        // A negative width is not a valid element size, so the flag is toggled, the last flipped
        // offset is removed from Position.X, and the width is recomputed from that offset in the
        // new mode.
        if (width < 0)
        {
            _flipX = !_flipX;
            item.Position = new Point(item.Position.X - _oldDX, item.Position.Y);
            dx = _oldDX;
            _oldDX = 0;
            width = _flipX ? adorned.Width + dx : adorned.Width - dx;
        }

        double height;
        if (_flipY)
        {
            height = adorned.Height + (dy - _oldDY);
            _oldDY = dy;
        }
        else
        {
            item.Position = new Point(item.Position.X, item.Position.Y + dy);
            height = adorned.Height - dy;
        }

        if (height < 0)
        {
            _flipY = !_flipY;
            item.Position = new Point(item.Position.X, item.Position.Y - _oldDY);
            dy = _oldDY;
            _oldDY = 0;
            height = _flipY ? adorned.Height + dy : adorned.Height - dy;
        }

        // Both sizes are written only after both axes are computed, so each axis reads the size
        // from before this event.
        adorned.Width = width;
        adorned.Height = height;
    }

    /// <summary>
    /// Top-right handle: horizontally mirrored, since an unflipped drag moves the right edge and
    /// only grows Width by dx; vertically it matches the top-left handle.
    /// </summary>
    private void Topright_DragDelta(object sender, DragDeltaEventArgs e)
    {
        if (AdornedElement is not FrameworkElement adorned)
            return;

        if (adorned.DataContext is not IWorkflowItemViewModel item)
            return;

        var dx = e.HorizontalChange;
        var dy = e.VerticalChange;

        double width;
        if (_flipX)
        {
            // E.g. _oldDX 10 and dx 25 move X right by 15 and narrow the element by 15.
            item.Position = new Point(item.Position.X + (dx - _oldDX), item.Position.Y);
            width = adorned.Width - (dx - _oldDX);
            _oldDX = dx;
        }
        else
        {
            width = adorned.Width + dx;
        }

        if (width < 0)
        {
            _flipX = !_flipX;
            item.Position = new Point(item.Position.X - _oldDX, item.Position.Y);
            dx = _oldDX;
            _oldDX = 0;
            width = _flipX ? adorned.Width - dx : adorned.Width + dx;
        }

        double height;
        if (_flipY)
        {
            height = adorned.Height + (dy - _oldDY);
            _oldDY = dy;
        }
        else
        {
            item.Position = new Point(item.Position.X, item.Position.Y + dy);
            height = adorned.Height - dy;
        }

        if (height < 0)
        {
            _flipY = !_flipY;
            item.Position = new Point(item.Position.X, item.Position.Y - _oldDY);
            dy = _oldDY;
            _oldDY = 0;
            height = _flipY ? adorned.Height + dy : adorned.Height - dy;
        }

        adorned.Width = width;
        adorned.Height = height;
    }

    /// <summary>
    /// Bottom-left handle: horizontal rules as for the top-left handle, vertical rules as for the
    /// bottom-right one.
    /// </summary>
    private void Bottomleft_DragDelta(object sender, DragDeltaEventArgs e)
    {
        if (AdornedElement is not FrameworkElement adorned)
            return;

        if (adorned.DataContext is not IWorkflowItemViewModel item)
            return;

        var dx = e.HorizontalChange;
        var dy = e.VerticalChange;

        double width;
        if (_flipX)
        {
            width = adorned.Width + (dx - _oldDX);
            _oldDX = dx;
        }
        else
        {
            item.Position = new Point(item.Position.X + dx, item.Position.Y);
            width = adorned.Width - dx;
        }

        if (width < 0)
        {
            _flipX = !_flipX;
            item.Position = new Point(item.Position.X - _oldDX, item.Position.Y);
            dx = _oldDX;
            _oldDX = 0;
            width = _flipX ? adorned.Width + dx : adorned.Width - dx;
        }

        double height;
        if (_flipY)
        {
            item.Position = new Point(item.Position.X, item.Position.Y + (dy - _oldDY));
            height = adorned.Height - (dy - _oldDY);
            _oldDY = dy;
        }
        else
        {
            height = adorned.Height + dy;
        }

        if (height < 0)
        {
            _flipY = !_flipY;
            item.Position = new Point(item.Position.X, item.Position.Y - _oldDY);
            dy = _oldDY;
            _oldDY = 0;
            height = _flipY ? adorned.Height - dy : adorned.Height + dy;
        }

        adorned.Width = width;
        adorned.Height = height;
    }

    /// <summary>
    /// Bottom-right handle: unflipped, deltas only add to the size, e.g. 100 by 60 with deltas 20
    /// and -10 becomes 120 by 50 with Position unchanged.
    /// </summary>
    private void Bottomright_DragDelta(object sender, DragDeltaEventArgs e)
    {
        if (AdornedElement is not FrameworkElement adorned)
            return;

        if (adorned.DataContext is not IWorkflowItemViewModel item)
            return;

        var dx = e.HorizontalChange;
        var dy = e.VerticalChange;

        double width;
        if (_flipX)
        {
            item.Position = new Point(item.Position.X + (dx - _oldDX), item.Position.Y);
            width = adorned.Width - (dx - _oldDX);
            _oldDX = dx;
        }
        else
        {
            width = adorned.Width + dx;
        }

        if (width < 0)
        {
            _flipX = !_flipX;
            item.Position = new Point(item.Position.X - _oldDX, item.Position.Y);
            dx = _oldDX;
            _oldDX = 0;
            width = _flipX ? adorned.Width - dx : adorned.Width + dx;
        }

        double height;
        if (_flipY)
        {
            item.Position = new Point(item.Position.X, item.Position.Y + (dy - _oldDY));
            height = adorned.Height - (dy - _oldDY);
            _oldDY = dy;
        }
        else
        {
            height = adorned.Height + dy;
        }

        if (height < 0)
        {
            _flipY = !_flipY;
            item.Position = new Point(item.Position.X, item.Position.Y - _oldDY);
            dy = _oldDY;
            _oldDY = 0;
            height = _flipY ? adorned.Height - dy : adorned.Height + dy;
        }

        adorned.Width = width;
        adorned.Height = height;
    }
    #endregion

    #region Data

    /// <summary>
    /// Child visuals of the adorner, holding the same four handles as the fields below.
    /// </summary>
    private readonly VisualCollection _visuals;
    private readonly Thumb _topleft;
    private readonly Thumb _topright;
    private readonly Thumb _bottomleft;
    private readonly Thumb _bottomright;
    #endregion
}
