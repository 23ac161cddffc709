/*
 * Manages web edges between workflow items: it creates edges either at a position or between two
 * items, deletes them, and changes their end item, start item, points and display mode. End-item
 * changes are handled here. Start item and start/end point changes are passed to the core edge
 * manager. Creating an edge and changing its end raise an EdgeUpdatedMessage through the broker
 * and register undo units whose actions call a reverse helper, which registers the opposite step
 * again.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Routines.Properties;

namespace solroFen.Studio.Web.Routines.Managers;

internal class WebEdgeManager : IWebEdgeManager
{
	private readonly IWorkflowItemCreator _creator;
	private readonly IWorkflowItemRemover _remover;
	private readonly IWorkflowItemModifier _modifier;
	private readonly INamingScopeManager _namingScopeManager;
	private readonly ITypeToNaturalLanguageConverter _converter;
	private readonly IEdgeManager _coreManager;
	private readonly IMessageBroker _broker;
	private readonly IWorkflowLogger _logger;

	public WebEdgeManager(IWorkflowItemCreator creator, IWorkflowItemRemover remover, IWorkflowItemModifier modifier, INamingScopeManager namingScopeManager, ITypeToNaturalLanguageConverter converter, IEdgeManager coreManager, IMessageBroker broker, IWorkflowLogger logger)
	{
		_creator = creator;
		_remover = remover;
		_modifier = modifier;
		_namingScopeManager = namingScopeManager;
		_converter = converter;
		_coreManager = coreManager;
		_broker = broker;
		_logger = logger;
	}

	public WebEdge CreateEdge(Workflow workflow, Point position)
	{
		return _creator.CreateRootItem<WebEdge>(workflow, position, "Edge");
	}

	public WebEdge CreateEdge(WorkflowItem start, WorkflowItem end)
	{
		// The edge is added to the start item's workflow and named there before its start and end
		// items are set.
		var edge = new WebEdge(start.Workflow);
		start.Workflow.Items.Add(edge);
		edge.Name = _namingScopeManager.ApplyNamingScope(edge, "Edge");
		edge.StartItem = start;
		edge.EndItem = end;
		//raise the message
		var startTypeName = _converter.Convert(start.GetType());
		var endTypeName = _converter.Convert(end.GetType());
		// The message carries the end item as the item the edge was connected to.
		_broker.Raise(new EdgeUpdatedMessage(edge, false, end));
		//add undo unit
		start.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateEdge, () => RemoveEdgeInternal(edge, start, end, startTypeName, endTypeName)));
		_logger.Log(start, $"Created edge '{edge}' between {startTypeName} '{start}' and {endTypeName} '{end}'.");
		return edge;
	}

	private void AddEdgeInternal(WebEdge edge, WorkflowItem start, WorkflowItem end, string startTypeName, string endTypeName)
	{
		start.Workflow.Items.Add(edge);
		edge.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateEdge, () => RemoveEdgeInternal(edge, start, end, startTypeName, endTypeName)));
		_logger.Log(edge, $"Added edge '{edge}' between {startTypeName} '{start}' and {endTypeName} '{end}'.");
	}

	private void RemoveEdgeInternal(WebEdge edge, WorkflowItem start, WorkflowItem end, string startTypeName, string endTypeName)
	{
		start.Workflow.Items.Remove(edge);
		edge.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateEdge, () => AddEdgeInternal(edge, start, end, startTypeName, endTypeName)));
		_logger.Log(edge, $"Removed edge '{edge}' between {startTypeName} '{start}' and {endTypeName} '{end}'.");
	}

	public void DeleteEdge(WebEdge edge)
	{
		_remover.Remove(edge);
	}

	public void SetEndItem(WebEdge edge, WorkflowItem item)
	{
		// Reuses the edge's current position, size and points, so only the end item changes.
		SetEndItem(edge, item, edge.Position, edge.Size, edge.Start, edge.End); //no change in position, size, start or end
	}

	public void SetEndItem(WebEdge edge, WorkflowItem item, Point position, Size size, Point start, Point end)
	{
		// The same end item returns with no undo unit or message; undo calls SetEdgeEndInternal
		// directly, so this check never blocks restoring a previous item.
		if (edge.EndItem == item)
			return;
		// The current display mode is passed on, though SetEdgeEndInternal may still force it to
		// Reference.
		SetEdgeEndInternal(edge, item, edge.DisplayMode, position, size, start, end);
	}

	/// <summary>
	/// The current values are saved first so the undo unit can call this same method with them,
	/// restoring the end item, display mode, position, size and points together.
	/// </summary>
	private void SetEdgeEndInternal(WebEdge edge, WorkflowItem item, DisplayMode displayMode, Point position, Size size, Point start, Point end)
	{
		//save for undo
		var currentPosition = edge.Position;
		var currentSize = edge.Size;
		var currentStart = edge.Start;
		var currentEnd = edge.End;
		var currentEndItem = edge.EndItem;
		var currentDisplayMode = edge.DisplayMode;
		//needed for message
		var endPoint = edge.End + edge.Position;

		//clear the current target
		if (currentEndItem != null)
		{
			var currentEndItemTypeName = currentEndItem == null ? "" : _converter.Convert(currentEndItem.GetType());
			edge.EndItem = null;
			_broker.Raise(new EdgeUpdatedMessage(edge, false, currentEndItem));
			_logger.Log(edge, $"Removed {currentEndItemTypeName} '{currentEndItem}' as target of edge '{edge}'.");
		}

		//set position, size and end point
		edge.Position = position;
		edge.Size = size;
		edge.Start = start;
		edge.End = end;
		edge.DisplayMode = displayMode;
		//an end item other than a form only allows the reference display mode
		if ((item != null) && !(item is Form) && edge.DisplayMode != DisplayMode.Reference)
			edge.DisplayMode = DisplayMode.Reference;
		//add an undo unit
		edge.Workflow.UndoManager.Add(new UndoUnit(Translations.SetEdgeEnd, () => SetEdgeEndInternal(edge, currentEndItem, currentDisplayMode, currentPosition, currentSize, currentStart, currentEnd)));

		// A message is raised only when an item is attached; otherwise the edge ends at a free
		// point and only the move is logged.
		if (item != null)
		{
			//add the passed item as end item
			edge.EndItem = item;
			var typeName = _converter.Convert(item.GetType());
			_broker.Raise(new EdgeUpdatedMessage(edge, false, item));
			_logger.Log(edge, $"Added {typeName} '{item}' as target of edge '{edge}'.");
		}
		else
		{
			var newEndPoint = edge.End + edge.Position;
			_logger.Log(edge, $"Set end point of edge '{edge}' from {endPoint} to {newEndPoint}.");
		}
	}

	public void SetEndPoint(WebEdge edge, Point position, Size size, Point start, Point end)
	{
		// End point changes without an item are handled entirely by the core edge manager.
		_coreManager.SetEndPoint(edge, position, size, start, end);
	}

	public void SetStartItem(WebEdge edge, WorkflowItem item)
	{
		SetStartItem(edge, item, edge.Position, edge.Size, edge.Start, edge.End);
	}

	public void SetStartItem(WebEdge edge, WorkflowItem item, Point position, Size size, Point start, Point end)
	{
		// Start item changes are passed to the core manager with the given geometry, without the
		// end-item checks made above.
		_coreManager.SetStartItem(edge, item, position, size, start, end);
	}

	public void SetStartPoint(WebEdge edge, Point position, Size size, Point start, Point end)
	{
		_coreManager.SetStartPoint(edge, position, size, start, end);
	}

	public void SetDisplayMode(WebEdge edge, DisplayMode displayMode)
	{
		// The display mode is set directly here, without the rule that forces Reference for end
		// items that are not forms.
		_modifier.SetValue(edge, "DisplayMode", displayMode);
	}
}
