/*
 * Defines how control edges between mobile workflow items are made and reshaped. An edge starts
 * either loose at a point in a workflow or directly between a start item and an end item. Each end
 * can then be moved to a free point or attached to an item. The interface also reports whether an
 * item already has incoming or outgoing control edges, sets an edge's display mode and deletes
 * edges.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IControlEdgeManager
{
    ControlEdge? CreateEdge(Workflow? workflow, Point position);
    ControlEdge? CreateEdge(MobileWorkflowItem? start, MobileWorkflowItem? end);
    bool HasIncomingControlEdge(MobileWorkflowItem? item);
    bool HasOutgoingControlEdge(MobileWorkflowItem? item);

    void SetStartPoint(ControlEdge? edge, Point position, Size size, Point start, Point end);

    /// <summary>
    /// The shorter overload attaches the start to an item alone; the longer one also passes the
    /// edge's position, size and start and end points, as SetStartPoint does.
    /// </summary>
    void SetStartItem(ControlEdge? edge, MobileWorkflowItem? item);
    void SetStartItem(ControlEdge? edge, MobileWorkflowItem? item, Point position, Size size, Point start, Point end);

    void SetEndPoint(ControlEdge? edge, Point position, Size size, Point start, Point end);

    void SetEndItem(ControlEdge? edge, MobileWorkflowItem? item);
    void SetEndItem(ControlEdge? edge, MobileWorkflowItem? item, Point position, Size size, Point start, Point end);

    void SetDisplayMode(ControlEdge? edge, DisplayMode displayMode);

    void DeleteControlEdge(ControlEdge? edge);
}
