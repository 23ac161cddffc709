/*
 * Moves the two ends of an edge and attaches them to or detaches them from workflow items, with
 * undo. The point setters skip work when the absolute end point is unchanged, and the item setters
 * skip it when the same item is already attached. Past those checks, each end goes through one
 * internal method that detaches the old item, applies the new geometry, registers an undo unit and
 * attaches the new item. Each detach and attach raises EdgeUpdatedMessage, with flag true for the
 * start and false for the target.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.WorkflowRoutines.Properties;

namespace solroFen.Studio.Core.WorkflowRoutines;

internal class EdgeManager : IEdgeManager
{
    private readonly IWorkflowItemRemover _remover;
    private readonly ITypeToNaturalLanguageConverter _converter;
    private readonly IMessageBroker _broker;
    private readonly ILogger _logger;

    public EdgeManager(IWorkflowItemRemover remover, ITypeToNaturalLanguageConverter converter, IMessageBroker broker,
        ILogger logger)
    {
        _remover = remover;
        _converter = converter;
        _broker = broker;
        _logger = logger;
    }

    public void SetStartPoint(IEdge edge, Point position, Size size, Point start, Point end)
    {
        // Compares absolute positions, because Start is relative to the edge Position. For
        // example, Start (10,0) at Position (100,50) is (110,50). Passing start (20,0) with
        // position (90,50) gives the same point, so nothing is recorded even though Position would
        // change.
        var currentPosition = edge.Start + edge.Position;
        var newPosition = start + position;
        if (currentPosition.X.Equals2DigitPrecision(newPosition.X) &&
            currentPosition.Y.Equals2DigitPrecision(newPosition.Y))
            return;

        // A null item here detaches any attached start item, leaving the start as a free point.
        SetEdgeStartInternal(edge, null, position, size, start, end);
    }

    public void SetStartItem(IEdge edge, WorkflowItem item)
    {
        // Keeps the current geometry and changes only which item the start is attached to.
        SetStartItem(edge, item, edge.Position, edge.Size, edge.Start, edge.End);
    }

    public void SetStartItem(IEdge edge, WorkflowItem item, Point position, Size size, Point start, Point end)
    {
        // Passing null when no start item is attached is also a no-op.
        if (edge.StartItem == item)
            return;

        SetEdgeStartInternal(edge, item, position, size, start, end);
    }

    private void SetEdgeStartInternal(IEdge edge, WorkflowItem item, Point position, Size size, Point start, Point end)
    {
        // The old geometry and old start item are captured before any change, so the undo unit can
        // restore both in one call.
        var currentPosition = edge.Position;
        var currentSize = edge.Size;
        var currentStart = edge.Start;
        var currentEnd = edge.End;
        var currentStartItem = edge.StartItem;
        var oldPosition = edge.Start + edge.Position;
        if (currentStartItem != null)
        {
            var currentStartItemTypeName = currentStartItem == null ? "" : _converter.Convert(currentStartItem.GetType());
            edge.StartItem = null;
            _broker.Raise(new EdgeUpdatedMessage(edge, true, currentStartItem));
            _logger.Log($"Removed {currentStartItemTypeName} '{currentStartItem}' as source of edge '{edge}'.");
        }

        edge.Position = position;
        edge.Size = size;
        edge.Start = start;
        edge.End = end;
        // Registered after the geometry change and before the new item is attached. Undoing reruns
        // this method with the captured values, which detaches the new item, reattaches the old
        // one and registers the inverse again.
        edge.Workflow.UndoManager.Add(new UndoUnit(Translations.SetEdgeStart,
            () => { SetEdgeStartInternal(edge, currentStartItem, currentPosition, currentSize, currentStart, currentEnd); }));

        if (item != null)
        {
            edge.StartItem = item;
            var typeName = _converter.Convert(item.GetType());
            _broker.Raise(new EdgeUpdatedMessage(edge, true, item));
            _logger.Log($"Added {typeName} '{item}' as source of edge '{edge}'.");
        }
        else
        {
            // Shows the absolute start point before and after, both computed as Start + Position.
            var newPosition = edge.Start + edge.Position;
            _logger.Log($"Set start point of edge '{edge}' from {oldPosition} to {newPosition}.");
        }
    }

    public void SetEndPoint(IEdge edge, Point position, Size size, Point start, Point end)
    {
        var currentPosition = edge.End + edge.Position;
        var newPosition = end + position;
        if (currentPosition.X.Equals2DigitPrecision(newPosition.X) &&
            currentPosition.Y.Equals2DigitPrecision(newPosition.Y))
            return;

        SetEdgeEndInternal(edge, null, position, size, start, end);
    }

    public void SetEndItem(IEdge edge, WorkflowItem item)
    {
        SetEndItem(edge, item, edge.Position, edge.Size, edge.Start, edge.End);
    }

    public void SetEndItem(IEdge edge, WorkflowItem item, Point position, Size size, Point start, Point end)
    {
        if (edge.EndItem == item)
            return;

        SetEdgeEndInternal(edge, item, position, size, start, end);
    }

    /// <summary>
    /// Mirrors SetEdgeStartInternal for the target end: same capture, undo and attach order, but
    /// with EndItem, End and false as the message flag.
    /// </summary>
    private void SetEdgeEndInternal(IEdge edge, WorkflowItem item, Point position, Size size, Point start, Point end)
    {
        var currentPosition = edge.Position;
        var currentSize = edge.Size;
        var currentStart = edge.Start;
        var currentEnd = edge.End;
        var currentEndItem = edge.EndItem;
        var oldPosition = edge.End + edge.Position;
        if (currentEndItem != null)
        {
            var currentEndItemTypeName = currentEndItem == null ? "" : _converter.Convert(currentEndItem.GetType());
            edge.EndItem = null;
            _broker.Raise(new EdgeUpdatedMessage(edge, false, currentEndItem));
            _logger.Log($"Removed {currentEndItemTypeName} '{currentEndItem}' as target of edge '{edge}'.");
        }

        edge.Position = position;
        edge.Size = size;
        edge.Start = start;
        edge.End = end;
        edge.Workflow.UndoManager.Add(new UndoUnit(Translations.SetEdgeEnd,
            () => { SetEdgeEndInternal(edge, currentEndItem, currentPosition, currentSize, currentStart, currentEnd); }));

        if (item != null)
        {
            edge.EndItem = item;
            var typeName = _converter.Convert(item.GetType());
            _broker.Raise(new EdgeUpdatedMessage(edge, false, item));
            _logger.Log($"Added {typeName} '{item}' as target of edge '{edge}'.");
        }
        else
        {
            var newPosition = edge.End + edge.Position;
            _logger.Log($"Set end point of edge '{edge}' from {oldPosition} to {newPosition}.");
        }
    }

    public void DeleteEdge(IEdge edge)
    {
        // Edges that are not WorkflowItem instances are ignored.
        if (edge is not WorkflowItem item)
            return;
        _remover.Remove(item);
    }
}
