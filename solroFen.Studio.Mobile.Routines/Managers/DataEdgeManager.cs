/*
 * Manages data edges, which run from an Output port on one item to an Input port on another, and
 * keeps each port change undoable and logged. Creation follows the control-edge flow: add to the
 * output item's workflow, name, connect ports, raise EdgeUpdatedMessage, push an undo unit calling
 * RemoveEdgeInternal, and log, with the private add and remove methods pushing each other as
 * reverse steps. Port changes snapshot the old port and geometry, apply the new values and push an
 * undo unit that re-enters the same setter with the snapshot. Item and point moves go to the
 * shared IEdgeManager.
 */
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class DataEdgeManager : IDataEdgeManager
{
    #region Fields

    private readonly IWorkflowItemCreator _creator;
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly IEdgeManager _baseManager;
    private readonly ITypeToNaturalLanguageConverter _converter;
    private readonly INamingScopeManager _namingScopeManager;
    private readonly IMessageBroker _broker;
    private readonly IWorkflowLogger _logger;

    #endregion

    #region Constructors

    public DataEdgeManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover, IEdgeManager baseManager, ITypeToNaturalLanguageConverter converter, INamingScopeManager namingScopeManager, IMessageBroker broker, IWorkflowLogger logger)
    {
        _creator = creator;
        _remover = remover;
        _baseManager = baseManager;
        _converter = converter;
        _namingScopeManager = namingScopeManager;
        _broker = broker;
        _logger = logger;
    }

    #endregion

    #region IDataEdgeManager members

    public DataEdge CreateDataEdge(Workflow workflow, Point position)
    {
        // Creates an unconnected data edge at a position through the generic creator under the
        // base name "DataEdge".
        return _creator.CreateRootItem<DataEdge>(workflow, position, "DataEdge");
    }

    public DataEdge CreateDataEdge(Output output, Input input)
    {
        // Only output's workflow is used for construction, membership and undo, so the input
        // port's item is expected to be in the same workflow.
        var edge = new DataEdge(output.WorkflowItem.Workflow);

        output.WorkflowItem.Workflow.Items.Add(edge);
        edge.Name = _namingScopeManager.ApplyNamingScope(edge, "DataEdge");

        edge.StartPort = output;
        edge.EndPort = input;

        // Type names are worked out once and captured by the undo closures, so replayed add and
        // remove steps log the same names.
        var startTypeName = _converter.Convert(output.WorkflowItem.GetType());
        var endTypeName = _converter.Convert(input.WorkflowItem.GetType());

        // Raise the 'EdgeUpdatedMessage'
        _broker.Raise(new EdgeUpdatedMessage(edge, false, input.WorkflowItem));

        // Update the undo stack
        output.WorkflowItem.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateDataEdge, () => RemoveEdgeInternal(edge, output, input, startTypeName, endTypeName)));

        // Log
        _logger.Log(output.WorkflowItem, $"Created data edge '{edge}' between {startTypeName} '{output.WorkflowItem}:{output}' and {endTypeName} '{input.WorkflowItem}:{input}'.");

        return edge;
    }

    /// <summary>
    /// Re-adds the edge to Items; StartPort and EndPort were never cleared, so the ports are
    /// connected again. No message is raised here.
    /// </summary>
    private void AddEdgeInternal(DataEdge edge, Output output, Input input, string startTypeName, string endTypeName)
    {
        // Update underlying structure
        output.WorkflowItem.Workflow.Items.Add(edge);

        // Update the undo stack
        edge.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateDataEdge, () => RemoveEdgeInternal(edge, output, input, startTypeName, endTypeName)));

        // Log
        _logger.Log(edge, $"Added data edge '{edge}' between {startTypeName} '{output.WorkflowItem}:{output}' and {endTypeName} '{input.WorkflowItem}:{input}'.");
    }

    /// <summary>
    /// Removes the edge from Items but leaves its ports set, then pushes an AddEdgeInternal unit
    /// through edge.Workflow, which the edge still references after removal.
    /// </summary>
    private void RemoveEdgeInternal(DataEdge edge, Output output, Input input, string startTypeName, string endTypeName)
    {
        // Update underlying structure
        output.WorkflowItem.Workflow.Items.Remove(edge);

        // Update the undo stack
        edge.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateDataEdge, () => AddEdgeInternal(edge, output, input, startTypeName, endTypeName)));

        // Log
        _logger.Log(edge, $"Removed data edge '{edge}' between {startTypeName} '{output.WorkflowItem}:{output}' and {endTypeName} '{input.WorkflowItem}:{input}'.");
    }

    public bool HasOutgoingDataEdge(WorkflowItem item)
    {
        // Matches on the edge's StartItem by reference rather than on a particular port, scanning
        // all items linearly.
        return item.Workflow.Items.OfType<DataEdge>().Any(t => t.StartItem == item);
    }

    public bool HasIncomingDataEdge(WorkflowItem item)
    {
        return item.Workflow.Items.OfType<DataEdge>().Any(t => t.EndItem == item);
    }

    public void SetStartPoint(DataEdge edge, Point position, Size size, Point start, Point end)
    {
        _baseManager.SetStartPoint(edge, position, size, start, end);
    }

    public void SetStartItem(DataEdge edge, MobileWorkflowItem item)
    {
        _baseManager.SetStartItem(edge, item);
    }

    public void SetStartItem(DataEdge edge, MobileWorkflowItem item, Point position, Size size, Point start, Point end)
    {
        _baseManager.SetStartItem(edge, item, position, size, start, end);
    }

    public void SetStartPort(DataEdge edge, Output output)
    {
        // Passes the edge's current position, size and points, so only the port changes.
        SetStartPort(edge, output, edge.Position, edge.Size, edge.Start, edge.End);
    }

    public void SetStartPort(DataEdge edge, Output startPort, Point position, Size size, Point start, Point end)
    {
        // Remember current values
        var currentStartPort = edge.StartPort;
        // Setting the port the edge already has returns early, so a no-op produces no undo unit,
        // message or log entry.
        if (currentStartPort == startPort)
            return;

        // Old geometry is captured before being overwritten so the undo unit can restore it
        // together with the old port.
        var currentPosition = edge.Position;
        var currentSize = edge.Size;
        var currentStart = edge.Start;
        var currentEnd = edge.End;

        edge.Position = position;
        edge.Size = size;
        edge.Start = start;
        edge.End = end;
        // The undo action calls this same method with the snapshot, so undoing pushes its own
        // reverse unit; moving from port A to B records "set A", and running that sets A back and
        // records "set B".
        edge.StartPort = startPort;

        // Update undo stack
        edge.Workflow.UndoManager.Add(new UndoUnit(Translations.SetStartPort, () => SetStartPort(edge, currentStartPort, currentPosition, currentSize, currentStart, currentEnd)));

        // Raise the 'EdgeUpdatedMessage'
        _broker.Raise(new EdgeUpdatedMessage(edge, true, currentStartPort?.WorkflowItem));

        // Log
        if (startPort == null)
        {
            // A null startPort is accepted and detaches the start. The message for start changes
            // passes true, while creation and end changes pass false, and it carries the previous
            // start item, or null if there was no start port.
            _logger.Log(edge, $"Removed start of data edge '{edge}'.");
        }
        else
        {
            var typeName = _converter.Convert(startPort.WorkflowItem.GetType());
            _logger.Log(edge, $"Set start of data edge '{edge}' to port '{startPort}' of {typeName} '{startPort.WorkflowItem}'.");
        }
    }

    public void SetEndPoint(DataEdge edge, Point position, Size size, Point start, Point end)
    {
        _baseManager.SetEndPoint(edge, position, size, start, end);
    }

    public void SetEndItem(DataEdge edge, MobileWorkflowItem item)
    {
        _baseManager.SetEndItem(edge, item);
    }

    public void SetEndItem(DataEdge edge, MobileWorkflowItem item, Point position, Size size, Point start, Point end)
    {
        _baseManager.SetEndItem(edge, item, position, size, start, end);
    }

    public void SetEndPort(DataEdge edge, Input input)
    {
        SetEndPort(edge, input, edge.Position, edge.Size, edge.Start, edge.End);
    }

    public void SetEndPort(DataEdge edge, Input endPort, Point position, Size size, Point start, Point end)
    {
        // Remember current values
        var currentEndPort = edge.EndPort;
        // Mirrors SetStartPort for the input side: early return on the same port, snapshot, apply,
        // then a self-calling undo unit.
        if (currentEndPort == endPort)
            return;

        var currentPosition = edge.Position;
        var currentSize = edge.Size;
        var currentStart = edge.Start;
        var currentEnd = edge.End;

        edge.Position = position;
        edge.Size = size;
        edge.Start = start;
        edge.End = end;
        edge.EndPort = endPort;

        // Update undo stack
        edge.Workflow.UndoManager.Add(new UndoUnit(Translations.SetEndPort, () => SetEndPort(edge, currentEndPort, currentPosition, currentSize, currentStart, currentEnd)));

        // Raise the 'EdgeUpdatedMessage'
        _broker.Raise(new EdgeUpdatedMessage(edge, false, currentEndPort?.WorkflowItem));

        // Log
        if (endPort == null)
        {
            // End-port changes send false and the previous end item, or null when the edge had no
            // end port.
            _logger.Log(edge, $"Removed end of data edge '{edge}'.");
        }
        else
        {
            var typeName = _converter.Convert(endPort.WorkflowItem.GetType());
            _logger.Log(edge, $"Set end of data edge '{edge}' to port '{endPort}' of {typeName} '{endPort.WorkflowItem}'.");
        }
    }

    public void DeleteDataEdge(DataEdge dataEdge)
    {
        // Deletion is handed to the mobile remover rather than to RemoveEdgeInternal.
        _remover.Remove(dataEdge);
    }

    #endregion
}
