/*
 * Builds, queries and edits control edges that link two mobile workflow items. The item-pair
 * CreateEdge adds the edge to the start item's workflow, names it, connects both ends, raises an
 * EdgeUpdatedMessage, pushes an undo unit and logs. That undo unit calls RemoveEdgeInternal, which
 * pushes one calling AddEdgeInternal, which pushes a removal again, so the two private methods
 * keep registering each other as the reverse step. Display mode, deletion and endpoint moves are
 * handed to the injected modifier, remover and shared IEdgeManager.
 */
using System;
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

internal class ControlEdgeManager : IControlEdgeManager
{
    #region Fields

    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemModifier _modifier;
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly INamingScopeManager _namingScopeManager;
    private readonly ITypeToNaturalLanguageConverter _converter;
    private readonly IEdgeManager _baseManager;
    private readonly IMessageBroker _broker;
    private readonly IWorkflowLogger _logger;

    #endregion

    #region Constructors

    public ControlEdgeManager(IWorkflowItemCreator creator, IWorkflowItemModifier modifier, IMobileWorkflowItemRemover remover, INamingScopeManager namingScopeManager, ITypeToNaturalLanguageConverter converter, IEdgeManager edgeManager, IMessageBroker broker, IWorkflowLogger logger)
    {
        _creator = creator;
        _modifier = modifier;
        _remover = remover;
        _namingScopeManager = namingScopeManager;
        _converter = converter;
        _baseManager = edgeManager;
        _broker = broker;
        _logger = logger;
    }

    #endregion

    #region IControlEdgeManager members

    public ControlEdge CreateEdge(Workflow workflow, Point position)
    {
        // Position-only creation goes entirely through the generic creator with the base name
        // "Edge"; this class raises no message, pushes no undo unit and writes no log line here.
        return _creator.CreateRootItem<ControlEdge>(workflow, position, "Edge");
    }

    public ControlEdge CreateEdge(MobileWorkflowItem start, MobileWorkflowItem end)
    {
        var edge = new ControlEdge(start.Workflow);

        // The edge joins Items before the naming scope is applied, and only start.Workflow is
        // used, so end is expected to belong to the same workflow.
        start.Workflow.Items.Add(edge);
        edge.Name = _namingScopeManager.ApplyNamingScope(edge, "Edge");

        edge.StartItem = start;
        edge.EndItem = end;

        // Type names are converted once here and captured by the undo closures, so every later add
        // or remove log line reuses them without converting again.
        var startTypeName = _converter.Convert(start.GetType());
        var endTypeName = _converter.Convert(end.GetType());

        // Raise the 'EdgeUpdatedMessage'
        _broker.Raise(new EdgeUpdatedMessage(edge, false, end));

        // Update the undo stack
        start.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateControlEdge, () => RemoveEdgeInternal(edge, start, end, startTypeName, endTypeName)));

        // Log
        _logger.Log(start, $"Created edge '{edge}' between {startTypeName} '{start}' and {endTypeName} '{end}'.");

        return edge;
    }

    /// <summary>
    /// Reverse of RemoveEdgeInternal: it only puts the edge back into Items, and since StartItem
    /// and EndItem were never cleared the connection returns with it. No EdgeUpdatedMessage is
    /// raised on this path.
    /// </summary>
    private void AddEdgeInternal(ControlEdge edge, WorkflowItem start, WorkflowItem end, string startTypeName, string endTypeName)
    {
        // Update underlying structure
        start.Workflow.Items.Add(edge);

        // Update the undo stack
        edge.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateControlEdge, () => RemoveEdgeInternal(edge, start, end, startTypeName, endTypeName)));

        // Log
        _logger.Log(edge, $"Added edge '{edge}' between {startTypeName} '{start}' and {endTypeName} '{end}'.");
    }

    /// <summary>
    /// Takes the edge out of Items but leaves StartItem and EndItem set, then reads edge.Workflow
    /// to push an AddEdgeInternal unit, which relies on the edge keeping its workflow reference
    /// after removal.
    /// </summary>
    private void RemoveEdgeInternal(ControlEdge edge, WorkflowItem start, WorkflowItem end, string startTypeName, string endTypeName)
    {
        // Update underlying structure
        start.Workflow.Items.Remove(edge);

        // Update the undo stack
        edge.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateControlEdge, () => AddEdgeInternal(edge, start, end, startTypeName, endTypeName)));

        // Log
        _logger.Log(edge, $"Removed edge '{edge}' between {startTypeName} '{start}' and {endTypeName} '{end}'.");
    }

    public bool HasOutgoingControlEdge(MobileWorkflowItem item)
    {
        // Linear scan over every workflow item, matching StartItem by reference; returns false
        // when the workflow holds no control edges.
        return item.Workflow.Items.OfType<ControlEdge>().Any(t => t.StartItem == item);
    }

    public bool HasIncomingControlEdge(MobileWorkflowItem item)
    {
        return item.Workflow.Items.OfType<ControlEdge>().Any(t => t.EndItem == item);
    }

    public void SetDisplayMode(ControlEdge edge, DisplayMode displayMode)
    {
        // The change goes through the generic modifier by property name, so it gets whatever undo
        // and notification handling the modifier applies; nameof keeps the name in step with the
        // property.
        _modifier.SetValue(edge, nameof(ControlEdge.Mode), displayMode);
    }

    public void DeleteControlEdge(ControlEdge controlTransition)
    {
        // Removal is left to the mobile remover; RemoveEdgeInternal is not used on this path.
        _remover.Remove(controlTransition);
    }

    public void SetStartPoint(ControlEdge edge, Point position, Size size, Point start, Point end)
    {
        // All endpoint setters forward unchanged to the shared IEdgeManager.
        _baseManager.SetStartPoint(edge, position, size, start, end);
    }

    public void SetStartItem(ControlEdge edge, MobileWorkflowItem item)
    {
        _baseManager.SetStartItem(edge, item);
    }

    public void SetStartItem(ControlEdge edge, MobileWorkflowItem item, Point position, Size size, Point start, Point end)
    {
        _baseManager.SetStartItem(edge, item, position, size, start, end);
    }

    public void SetEndPoint(ControlEdge edge, Point position, Size size, Point start, Point end)
    {
        _baseManager.SetEndPoint(edge, position, size, start, end);
    }

    public void SetEndItem(ControlEdge edge, MobileWorkflowItem item)
    {
        _baseManager.SetEndItem(edge, item);
    }

    public void SetEndItem(ControlEdge edge, MobileWorkflowItem item, Point position, Size size, Point start, Point end)
    {
        _baseManager.SetEndItem(edge, item, position, size, start, end);
    }

    #endregion
}
