/*
 * Shows and hides selection adorners for a workflow item as its IsSelected dependency property
 * changes. The static property callback forwards to a virtual instance handler, which finds the
 * adorner layer of the ScrollContentPresenter inside the nearest CustomContentScrollViewer
 * ancestor. It attaches adorners from CreateAdorners when selected and detaches the tracked ones
 * when deselected. The _adorners list is the state shared by both branches, and IsSelectedChanged
 * fires after either.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Shell.Scrolling;
using solroFen.Studio.Core.WorkflowEditor.Adorners;

namespace solroFen.Studio.Core.WorkflowEditor;

public abstract class SelectableWorkflowControl : WorkflowItemControl
{
    /// <summary>
    /// Binds two-way by default, so a bound source sees selection changes made on the control.
    /// </summary>
    public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
        "IsSelected", typeof(bool), typeof(WorkflowItemControl),
        new FrameworkPropertyMetadata(false,
            new PropertyChangedCallback(OnIsSelectedChanged))
        {
            BindsTwoWayByDefault = true,
        });

    public static readonly DependencyProperty IsHighlightedProperty = DependencyProperty.Register(
        "IsHighlighted", typeof(bool), typeof(SelectableWorkflowControl),
        new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    private readonly List<Adorner> _adorners = new();

    protected SelectableWorkflowControl()
    {
    }

    public virtual bool CanResize => true;

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        // SetCurrentValue changes the value without replacing an existing binding on the property.
        set => SetCurrentValue(IsSelectedProperty, value);
    }

    public event DependencyPropertyChangedEventHandler? IsSelectedChanged;

    private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is SelectableWorkflowControl control)
        {
            control.OnIsSelectedChanged(e);
        }
    }

    protected virtual void OnIsSelectedChanged(DependencyPropertyChangedEventArgs e)
    {
        CustomContentScrollViewer? scrollViewer = this.FindAncestor<CustomContentScrollViewer>();
        ScrollContentPresenter? scrollContentPresenter = scrollViewer?.FindVisualChild<ScrollContentPresenter>();
        AdornerLayer? layer = scrollContentPresenter?.AdornerLayer;

        // Outside such a scroll viewer there is no layer, so nothing is attached and
        // IsSelectedChanged is not raised.
        if (layer is null)
        {
            return;
        }

        if (e.NewValue is bool value)
        {
            if (value)
            {
                _adorners.AddRange(CreateAdorners());

                foreach (Adorner adorner in _adorners)
                {
                    layer.Add(adorner);
                }
            }
            else
            {
                // Iterates over a copy because entries are removed from the list inside the loop;
                // layer removal happens only while the layer still holds that adorner for this
                // element.
                foreach (Adorner adorner in _adorners.ToArray())
                {
                    if (layer.GetAdorners(this)?.Contains(adorner) == true)
                    {
                        layer.Remove(adorner);
                    }

                    _adorners.Remove(adorner);
                }
            }

            // Raised with default event args, so handlers cannot read the old or new value from
            // it.
            IsSelectedChanged?.Invoke(this, default);
        }
    }

    public bool IsHighlighted
    {
        get => (bool)GetValue(IsHighlightedProperty);
        set => SetCurrentValue(IsHighlightedProperty, value);
    }

    /// <summary>
    /// Overrides can add adorners; the base list holds a ResizeAdorner only when CanResize is true,
    /// otherwise it is empty.
    /// </summary>
    protected virtual List<Adorner> CreateAdorners()
    {
        List<Adorner> adorners = [];

        if (CanResize)
        {
            adorners.Add(new ResizeAdorner(this));
        }

        return adorners;
    }
}
