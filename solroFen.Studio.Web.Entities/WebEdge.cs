using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Connection from one item of a web workflow to the next, e.g. from a list to the form it opens.
/// </summary>
public class WebEdge : WebWorkflowItem, IEdge
{
    private Point _start;
    private Point _end;
    private WorkflowItem _startItem;
    private WorkflowItem _endItem;
    private DisplayMode _displayMode;

    public WebEdge(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        // A new edge draws as a flat line of 100; the points are set through the fields, so
        // building an edge reports no change.
        Size = new Size(100, 0);
        _start = new Point(0, 0);
        _end = new Point(100, 0);
    }

    public override string Icon => "EdgeIcon";

    public override NamingScope NamingScope => NamingScope.UseWorkflow;

    public Point Start
    {
        get => _start;
        set => SetPersistentProperty(ref _start, value);
    }

    public WorkflowItem StartItem
    {
        get => _startItem;
        set => SetPersistentProperty(ref _startItem, value);
    }

    public Point End
    {
        get => _end;
        set => SetPersistentProperty(ref _end, value);
    }

    public WorkflowItem EndItem
    {
        get => _endItem;
        set => SetPersistentProperty(ref _endItem, value);
    }

    /// <summary>
    /// How the end item is shown; a quick menu only for a form.
    /// </summary>
    public DisplayMode DisplayMode
    {
        get => _displayMode;
        set => SetPersistentProperty(ref _displayMode, value);
    }
}
