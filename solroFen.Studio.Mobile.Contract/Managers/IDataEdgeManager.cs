/*
 * Defines how data edges are created, connected and reshaped. Unlike control edges, a data edge
 * can join an Output port to an Input port, either at creation or later per end. Each end can
 * therefore be a free point, an item or a specific port, and each attach call has an overload that
 * also carries the edge's position, size and start and end points.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IDataEdgeManager
{
    DataEdge? CreateDataEdge(Workflow? workflow, Point point);
    DataEdge? CreateDataEdge(Output? output, Input? input);
    /// <summary>
    /// These checks take a plain WorkflowItem, while the item-attaching setters take a
    /// MobileWorkflowItem.
    /// </summary>
    bool HasIncomingDataEdge(WorkflowItem? item);
    bool HasOutgoingDataEdge(WorkflowItem? item);

    void SetStartPoint(DataEdge? edge, Point position, Size size, Point start, Point end);

    void SetStartItem(DataEdge? edge, MobileWorkflowItem? item);
    void SetStartItem(DataEdge? edge, MobileWorkflowItem? item, Point position, Size size, Point start, Point end);

    void SetStartPort(DataEdge? edge, Output? output);
    void SetStartPort(DataEdge? edge, Output? output, Point position, Size size, Point start, Point end);
    void SetEndPoint(DataEdge? edge, Point position, Size size, Point start, Point end);
    void SetEndItem(DataEdge? edge, MobileWorkflowItem? item);
    void SetEndItem(DataEdge? edge, MobileWorkflowItem? item, Point position, Size size, Point start, Point end);

    void SetEndPort(DataEdge? edge, Input? input);
    void SetEndPort(DataEdge? edge, Input? input, Point position, Size size, Point start, Point end);

    void DeleteDataEdge(DataEdge? edge);
}
