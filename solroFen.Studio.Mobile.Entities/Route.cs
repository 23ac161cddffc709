/*
 * A root workflow item that points at an Endpoint and carries a DisplayMode, both saved as
 * persistent properties.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents a route to an <see cref="Endpoint"/>.
/// </summary>
public class Route : MobileRootWorkflowItem
{
    private Endpoint _endPoint;
    private DisplayMode _mode;

    public Route(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        // Default size is 120 by 30, smaller than the 250-wide views here.
        Size = new Size(120, 30);
    }

    public override string Icon => "RouteIcon";

    /// <summary>
    /// Null until an endpoint is assigned.
    /// </summary>
    public Endpoint Endpoint
    {
        get => _endPoint;
        set => SetPersistentProperty(ref _endPoint, value);
    }

    public DisplayMode Mode
    {
        get => _mode;
        set => SetPersistentProperty(ref _mode, value);
    }
}
