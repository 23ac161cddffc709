/*
 * Creates and reshapes edges in a workflow. An edge starts either free at a position or already
 * joined between a start item and an end item. Each end can then be moved to bare geometry or
 * attached to an item, and one attach overload also takes that geometry. Display mode and deletion
 * complete the edge's lifecycle.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface IWebEdgeManager
{
    WebEdge CreateEdge(Workflow workflow, Point position);

    WebEdge CreateEdge(WorkflowItem start, WorkflowItem end);

    /// <summary>
    /// The same geometry arguments, in the same order (position, size, start, end), recur in the
    /// item overloads below.
    /// </summary>
    void SetStartPoint(WebEdge edge, Point position, Size size, Point start, Point end);

    void SetStartItem(WebEdge edge, WorkflowItem item);

    void SetStartItem(WebEdge edge, WorkflowItem item, Point position, Size size, Point start, Point end);

    void SetEndPoint(WebEdge edge, Point position, Size size, Point start, Point end);

    void SetEndItem(WebEdge edge, WorkflowItem item);

    void SetEndItem(WebEdge edge, WorkflowItem item, Point position, Size size, Point start, Point end);

    void SetDisplayMode(WebEdge edge, DisplayMode displayMode);

    void DeleteEdge(WebEdge edge);
}
