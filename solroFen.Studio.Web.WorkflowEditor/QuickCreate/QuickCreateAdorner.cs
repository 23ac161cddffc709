using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Core.WorkflowEditor.Adorners;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Edge;

namespace solroFen.Studio.Web.WorkflowEditor.QuickCreate;

/// <summary>
/// A handle beside the middle of the right side of an item that can start an edge. Pressing it
/// creates an edge from the item and hands the drag over to the end handle of the new edge, which
/// attaches the end where it is dropped and finishes the edge's undo group.
/// </summary>
public class QuickCreateAdorner : Adorner
{
    private readonly VisualCollection _visuals;

    public QuickCreateAdorner(UIElement adornedElement)
        : base(adornedElement)
    {
        _visuals = new VisualCollection(this);
        Handle = new StudioThumb
        {
            Width = 10,
            Height = 10,
            Cursor = Cursors.Cross,
            ToolTip = Translations.CreateEdge
        };
        Handle.PreviewMouseLeftButtonDown += Handle_PreviewMouseLeftButtonDown;
        _visuals.Add(Handle);
    }

    public StudioThumb Handle { get; }

    protected override Visual GetVisualChild(int index)
    {
        return _visuals[index];
    }

    protected override int VisualChildrenCount => _visuals.Count;

    protected override Size ArrangeOverride(Size finalSize)
    {
        var size = AdornedElement.RenderSize;
        Handle.Arrange(new Rect(size.Width + 4, size.Height / 2 - Handle.Height / 2, Handle.Width, Handle.Height));
        return base.ArrangeOverride(finalSize);
    }

    private void Handle_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (AdornedElement is not FrameworkElement { DataContext: IWorkflowItemViewModel item }
            || item.Editor is not WebWorkflowEditorViewModel editor)
        {
            return;
        }

        e.Handled = true;
        var edge = editor.CreateEdgeFrom(item);
        if (edge is null)
        {
            return;
        }

        // The edge's control and its adorner exist only once the canvas has been laid out again.
        var canvas = AdornedElement.FindAncestor<Canvas>();
        Dispatcher.BeginInvoke(DispatcherPriority.Loaded, () => StartDraggingEnd(canvas, edge, editor));
    }

    private static void StartDraggingEnd(Canvas? canvas, WebEdgeViewModel edge, WebWorkflowEditorViewModel editor)
    {
        var control = canvas?.FindVisualChildren<WebEdgeControl>().FirstOrDefault(c => c.DataContext == edge);
        var adorner = control is null
            ? null
            : AdornerLayer.GetAdornerLayer(control)?.GetAdorners(control)?.OfType<WebEdgeAdorner>().FirstOrDefault();

        if (adorner is null)
        {
            // Without a handle to drag, the edge stays as created.
            editor.Workflow?.UndoManager.FinishGroup(Translations.CreateEdge);
            return;
        }

        adorner.End.StartDragging(true);
    }
}
