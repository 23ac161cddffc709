using System;
using System.Collections.Generic;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Managers;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

/// <summary>
/// Single entry point that hands each create or remove request for a mobile workflow item to the
/// manager for that item type; adding, renaming, moving, resizing and setting values go to the
/// core item manager. It keeps no state of its own.
/// </summary>
internal class MobileWorkflowItemManager : IMobileWorkflowItemManager
{
	private readonly IControlEdgeManager _controlEdgeManager;
	private readonly IDataEdgeManager _dataEdgeManager;
	private readonly IRouteManager _routeManager;
	private readonly IIfManager _ifManager;
	private readonly ISwitchManager _switchManager;
	private readonly ISwitchOnAttributeActionManager _switchOnAttributeManager;
	private readonly ICreateEntityManager _createEntityManager;
	private readonly IEditEntityManager _editEntityManager;
	private readonly IFindEntityManager _findEntityManager;
	private readonly IAccessEntityManager _accessEntityManager;
	private readonly IAccessAttributeManager _accessAttributeManager;
	private readonly IEqualsManager _equalsManager;
	private readonly INegateManager _negateManager;
	private readonly IContainsItemManager _containsManager;
	private readonly ILessManager _lessManager;
	private readonly IGreaterManager _greaterManager;
	private readonly IOrManager _orManager;
	private readonly IAndManager _andManager;
	private readonly IFieldDynamicManager _fieldDynamicManager;
	private readonly IFormatTextManager _formatTextManager;
	private readonly IAddFileManager _addFileManager;
	private readonly ISyncDatabaseManager _syncDatabaseManager;
	private readonly IScanCodeManager _scanCodeManager;
	private readonly IShowMessageManager _showMessageManager;
	private readonly IScriptManager _scriptManager;
	private readonly ITileGroupManager _tileGroupManager;
	private readonly IListManager _listManager;
	private readonly IFormManager _formManager;
	private readonly ITabBarManager _tabBarManager;
	private readonly IWizardManager _wizardManager;
	private readonly IGridManager _gridManager;
	private readonly IMenuManager _menuManager;
	private readonly IImageManager _imageManager;
	private readonly IDonutChartManager _donutChartManager;
	private readonly IBarChartManager _barChartManager;
	private readonly ITextViewManager _textViewManager;
	private readonly ITreeViewManager _treeViewManager;
	private readonly ISchedulerViewManager _schedulerViewManager;
	private readonly IMobileWorkflowItemRemover _remover;
	private readonly INoteManager _noteManager;
	private readonly IWorkflowItemBaseManager _baseManager;

	/// <summary>
	///     Creates a new instance of <see cref="MobileWorkflowItemManager" />.
	/// </summary>
	/// <param name="controlEdgeManager">Implementation of <see cref="IControlEdgeManager" /> to use.</param>
	/// <param name="dataEdgeManager">Implementation of <see cref="IDataEdgeManager" /> to use.</param>
	/// <param name="routeManager">Implementation of <see cref="IRouteManager" /> to use.</param>
	/// <param name="ifManager">Implementation of <see cref="IIfManager" /> to use.</param>
	/// <param name="switchOnValueActionManager">Implementation of <see cref="ISwitchManager" /> to use.</param>
	/// <param name="switchOnAttributeActionManager">Implementation of <see cref="ISwitchOnAttributeActionManager" /> to use.</param>
	/// <param name="createEntityManager">Implementation of <see cref="ICreateEntityManager" /> to use.</param>
	/// <param name="setAttributeActionManager">Implementation of <see cref="IEditEntityManager" /> to use.</param>
	/// <param name="findEntityManager">Implementation of <see cref="IFindEntityManager" /> to use.</param>
	/// <param name="equalsManager">Implementation of <see cref="IEqualsManager" /> to use.</param>
	/// <param name="negateManager">Implementation of <see cref="INegateManager" /> to use.</param>
	/// <param name="containsManager">Implementation of <see cref="IContainsItemManager" /> to use.</param>
	/// <param name="lessManager">Implementation of <see cref="ILessManager" /> to use.</param>
	/// <param name="greaterManager">Implementation of <see cref="IGreaterManager" /> to use.</param>
	/// <param name="orManager">Implementation of <see cref="IOrManager" /> to use.</param>
	/// <param name="andManager">Implementation of <see cref="IAndManager" /> to use.</param>
	/// <param name="fieldDynamicManager">Implementation of <see cref="IFieldDynamicManager" /> to use.</param>
	/// <param name="formatTextManager">Implementation of <see cref="IFormatTextManager" /> to use.</param>
	/// <param name="accessEntityManager">Implementation of <see cref="IAccessEntityManager" /> to use.</param>
	/// <param name="accessAttributeManager">Implementation of <see cref="IAccessAttributeManager" /> to use.</param>
	/// <param name="addFileManager">Implementation of <see cref="IAddFileManager" /> to use.</param>
	/// <param name="syncDatabaseManager">Implementation of <see cref="ISyncDatabaseManager" /> to use.</param>
	/// <param name="scanCodeManager">Implementation of <see cref="IScanCodeManager" /> to use.</param>
	/// <param name="showMessageManager">Implementation of <see cref="IShowMessageManager" /> to use.</param>
	/// <param name="scriptManager">Implementation of <see cref="IScriptManager" /> to use.</param>
	/// <param name="tileViewManager">Implementation of <see cref="ITileGroupManager" /> to use.</param>
	/// <param name="listViewManager">Implementation of <see cref="IListManager" /> to use.</param>
	/// <param name="formManager">Implementation of <see cref="IFormManager" /> to use.</param>
	/// <param name="tabBarManager">Implementation of <see cref="ITabBarManager" /> to use.</param>
	/// <param name="wizardManager">Implementation of <see cref="IWizardManager" /> to use.</param>
	/// <param name="layoutViewManager">Implementation of <see cref="IGridManager" /> to use.</param>
	/// <param name="menuManager">Implementation of <see cref="IMenuManager" /> to use.</param>
	/// <param name="imageManager">Implementation of <see cref="IImageManager" /> to use.</param>
	/// <param name="donutChartManager">Implementation of <see cref="IDonutChartManager" /> to use.</param>
	/// <param name="barChartManager">Implementation of <see cref="IBarChartManager" /> to use.</param>
	/// <param name="textViewManager">Implementation of <see cref="ITextViewManager" /> to use.</param>
	/// <param name="treeViewManager">Implementation of <see cref="ITreeViewManager" /> to use.</param>
	/// <param name="schedulerViewManager">Implementation of <see cref="ISchedulerViewManager" /> to use.</param>
	/// <param name="remover">Implementation of <see cref="IMobileWorkflowItemRemover" /> to use.</param>
	/// <param name="noteManager">Implementation of <see cref="INoteManager" /> to use.</param>
	/// <param name="baseManager">Implementation of <see cref="IWorkflowItemBaseManager" /> to use.</param>
	public MobileWorkflowItemManager(IControlEdgeManager controlEdgeManager, IDataEdgeManager dataEdgeManager,
		IRouteManager routeManager, IIfManager ifManager, ISwitchManager switchOnValueActionManager,
		ISwitchOnAttributeActionManager switchOnAttributeActionManager, ICreateEntityManager createEntityManager,
		IEditEntityManager setAttributeActionManager, IFindEntityManager findEntityManager,
		IAccessEntityManager accessEntityManager, IAccessAttributeManager accessAttributeManager,
		IEqualsManager equalsManager, INegateManager negateManager, IContainsItemManager containsManager,
		ILessManager lessManager, IGreaterManager greaterManager, IOrManager orManager, IAndManager andManager,
		IFieldDynamicManager fieldDynamicManager, IFormatTextManager formatTextManager, IAddFileManager addFileManager,
		ISyncDatabaseManager syncDatabaseManager, IScanCodeManager scanCodeManager, IShowMessageManager showMessageManager,
		IScriptManager scriptManager, ITileGroupManager tileViewManager, IListManager listViewManager,
		IFormManager formManager, ITabBarManager tabBarManager, IWizardManager wizardManager,
		IGridManager layoutViewManager, IMenuManager menuManager, IBarChartManager barChartManager,
		IDonutChartManager donutChartManager, IImageManager imageManager, ITextViewManager textViewManager,
		ITreeViewManager treeViewManager, ISchedulerViewManager schedulerViewManager,
		IMobileWorkflowItemRemover remover,
		INoteManager noteManager,
		IWorkflowItemBaseManager baseManager)
	{
		// Some constructor parameters are named differently from the fields they fill, for example
		// setAttributeActionManager fills _editEntityManager and layoutViewManager fills
		// _gridManager.
		_controlEdgeManager = controlEdgeManager;
		_dataEdgeManager = dataEdgeManager;
		_routeManager = routeManager;
		_ifManager = ifManager;
		_switchManager = switchOnValueActionManager;
		_switchOnAttributeManager = switchOnAttributeActionManager;
		_createEntityManager = createEntityManager;
		_editEntityManager = setAttributeActionManager;
		_findEntityManager = findEntityManager;
		_accessEntityManager = accessEntityManager;
		_accessAttributeManager = accessAttributeManager;
		_equalsManager = equalsManager;
		_negateManager = negateManager;
		_containsManager = containsManager;
		_lessManager = lessManager;
		_greaterManager = greaterManager;
		_orManager = orManager;
		_andManager = andManager;
		_fieldDynamicManager = fieldDynamicManager;
		_formatTextManager = formatTextManager;
		_addFileManager = addFileManager;
		_syncDatabaseManager = syncDatabaseManager;
		_scanCodeManager = scanCodeManager;
		_showMessageManager = showMessageManager;
		_scriptManager = scriptManager;
		_tileGroupManager = tileViewManager;
		_listManager = listViewManager;
		_formManager = formManager;
		_tabBarManager = tabBarManager;
		_wizardManager = wizardManager;
		_gridManager = layoutViewManager;
		_menuManager = menuManager;
		_barChartManager = barChartManager;
		_donutChartManager = donutChartManager;
		_imageManager = imageManager;
		_textViewManager = textViewManager;
		_treeViewManager = treeViewManager;
		_schedulerViewManager = schedulerViewManager;
		_remover = remover;
		_noteManager = noteManager;
		_baseManager = baseManager;
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public ControlEdge CreateControlEdge(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates. Undo and logging for the new edge are handled by the control edge
		// manager.
		return _controlEdgeManager.CreateEdge(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="item" /> is <see langword="null" />.</exception>
	public bool HasOutgoingControlEdge(MobileWorkflowItem item)
	{
		// Answers whether the item already has an outgoing control edge. The check is done by the
		// control edge manager.
		return _controlEdgeManager.HasOutgoingControlEdge(item);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public DataEdge CreateDataEdge(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the data edge manager.
		return _dataEdgeManager.CreateDataEdge(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Route CreateRoute(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the route manager.
		return _routeManager.CreateRoute(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public If CreateIf(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the if manager.
		return _ifManager.CreateIf(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Switch CreateSwitch(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// This uses the manager passed as switchOnValueActionManager.
		return _switchManager.CreateSwitch(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public SwitchOnAttributeAction CreateSwitchOnAttributeAction(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the switch-on-attribute manager.
		return _switchOnAttributeManager.CreateSwitchOnAttributeAction(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public CreateEntity CreateCreateEntity(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the create-entity manager.
		return _createEntityManager.CreateCreateEntity(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public EditEntity CreateEditEntity(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// This uses the manager passed as setAttributeActionManager.
		return _editEntityManager.CreateEditEntity(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public FindEntity CreateFindEntity(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the find-entity manager.
		return _findEntityManager.CreateFindEntity(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public AccessEntity CreateAccessEntity(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the access-entity manager.
		return _accessEntityManager.CreateAccessEntity(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public AccessAttribute CreateAccessAttribute(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the access-attribute manager.
		return _accessAttributeManager.CreateAccessAttribute(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Equals CreateEquals(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the equals manager.
		return _equalsManager.CreateEquals(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Negate CreateNegate(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the negate manager.
		return _negateManager.CreateNegate(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public ContainsItem CreateContainsItem(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the contains-item manager.
		return _containsManager.CreateContainsItem(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Less CreateLess(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the less manager.
		return _lessManager.CreateLess(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Greater CreateGreater(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the greater manager.
		return _greaterManager.CreateGreater(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Or CreateOr(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the or manager.
		return _orManager.CreateOr(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public And CreateAnd(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the and manager.
		return _andManager.CreateAnd(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public FieldDynamic CreateFieldDynamic(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the field-dynamic manager.
		return _fieldDynamicManager.CreateFieldDynamic(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public FormatText CreateFormatText(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the format-text manager.
		return _formatTextManager.CreateFormatText(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public AddFile CreateAddFile(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the add-file manager.
		return _addFileManager.CreateAddFile(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	public SyncDatabase CreateSyncDatabase(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the sync-database manager.
		return _syncDatabaseManager.CreateSyncDatabase(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	public ScanCode CreateScanCode(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the scan-code manager.
		return _scanCodeManager.CreateScanCode(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	public ShowMessage CreateShowMessage(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the show-message manager.
		return _showMessageManager.CreateShowMessage(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	public Script CreateScript(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the script manager.
		return _scriptManager.CreateScript(workflow, position);
	}

	/// <summary>
	///     Creates a new <see cref="TileGroup" />.
	/// </summary>
	/// <param name="workflow">The <see cref="Core.Entities.Workflow.Workflow" /> to create the <see cref="TileGroup" /> in.</param>
	/// <param name="position">The initial position of the <see cref="TileGroup" />.</param>
	/// <returns>The newly created <see cref="TileGroup" />.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public TileGroup CreateTileGroup(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// This uses the manager passed as tileViewManager.
		return _tileGroupManager.CreateTileGroup(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public List CreateList(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// This uses the manager passed as listViewManager.
		return _listManager.CreateList(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public TabBar CreateTabBar(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the tab-bar manager.
		return _tabBarManager.CreateTabBar(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Wizard CreateWizard(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the wizard manager.
		return _wizardManager.CreateWizard(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Grid CreateGrid(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// This uses the manager passed as layoutViewManager.
		return _gridManager.CreateGrid(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Form CreateForm(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the form manager.
		return _formManager.CreateForm(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Menu CreateMenu(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// The menu manager also adds a first tile to the new menu, so the returned menu already
		// holds one tile.
		return _menuManager.CreateMenu(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public BarChart CreateBarChart(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the bar-chart manager.
		return _barChartManager.CreateBarChart(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public DonutChart CreateDonutChart(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the donut-chart manager.
		return _donutChartManager.CreateDonutChart(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public Image CreateImage(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the image manager.
		return _imageManager.CreateImage(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="workflow" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentException"><paramref name="workflow" /> is already disposed.</exception>
	public TextView CreateTextView(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the text-view manager.
		return _textViewManager.CreateTextView(workflow, position);
	}

	/// <inheritdoc />
	public TreeView CreateTreeView(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		// Only delegates to the tree-view manager.
		return _treeViewManager.CreateTreeView(workflow, position);
	}

	/// <summary>
	/// Only delegates to the scheduler-view manager.
	/// </summary>
	public SchedulerView CreateSchedulerView(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		return _schedulerViewManager.CreateSchedulerView(workflow, position);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="items" /> is <see langword="null" />.</exception>
	public void RemoveRange(IEnumerable<WorkflowItem> items)
	{
		// Removes a whole set of items in one call to the shared remover.
		_remover.RemoveRange(items);
	}

	/// <summary>
	/// Only delegates to the note manager.
	/// </summary>
	public Note CreateNote(Core.Entities.Workflow.Workflow workflow, Point position)
	{
		return _noteManager.CreateNote(workflow, position);
	}

	/// <inheritdoc />
	public void AddItem(WorkflowItem item, WorkflowItem parent, Point position)
	{
		_baseManager.AddItem(item, parent, position);
	}

	/// <inheritdoc />
	public void Rename(WorkflowItem workflowItem, string newName)
	{
		_baseManager.Rename(workflowItem, newName);
	}

	/// <inheritdoc />
	public void MoveRange(IEnumerable<(WorkflowItem Item, Point Position)> moves)
	{
		_baseManager.MoveRange(moves);
	}

	/// <inheritdoc />
	public void Resize(WorkflowItem item, Point position, Size size)
	{
		_baseManager.Resize(item, position, size);
	}

	/// <inheritdoc />
	public void SetValues(IEnumerable<PropertyValueMetaData> values)
	{
		_baseManager.SetValues(values);
	}
}
