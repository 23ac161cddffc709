/*
 * Converts stored workflow records into editor items and back, with one parser instance per record
 * kind held for the object's lifetime. Loading first resolves the workflow from the context and
 * tries the records that become top-level items, each parser building its item against that
 * workflow. Only when that yields no item are the child record types tried, and these locate their
 * container through LoadResolvingContext. Saving is a single switch on the item's runtime type
 * that yields the matching record, or null when no case matches.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

/// <summary>
/// Dispatches workflow items to the parser for their concrete type. Every stored format is read,
/// the obsolete ones included; only the current formats are written, so an older record is
/// converted on the next save.
/// </summary>
internal class WorkflowItemParser
{
    /// <summary>
    /// Edges, routes and menus load at top level. The tile parser is used only on the child path,
    /// where a tile needs a tile group or menu as its container, and it is also used when saving a
    /// Tile.
    /// </summary>
    private readonly ControlEdgeParser _controlEdgeParser = new();
    private readonly DataEdgeParser _dataEdgeParser = new();
    private readonly RouteParser _routeParser = new();
    private readonly MenuParser _menuParser = new();
    private readonly TileParser _tileParser = new();

    /// <summary>
    /// Action and logic steps. The case parser is used only on the child path, under a SwitchAction
    /// container. SwitchOnAttributeAction has a single parser that both reads and writes it.
    /// </summary>
    private readonly IfParser _ifParser = new();
    private readonly SwitchParser _switchParser = new();
    private readonly SwitchOnAttributeActionParser _switchOnAttributeActionParser = new();
    private readonly CaseParser _caseParser = new();
    private readonly CreateEntityParser _createEntityParser = new();
    private readonly EditEntityParser _editEntityParser = new();
    private readonly FindEntityParser _findEntityParser = new();
    private readonly AccessEntityParser _accessEntityParser = new();
    private readonly AccessAttributeParser _accessAttributeParser = new();
    private readonly EqualsParser _equalsParser = new();
    private readonly NegateParser _negateParser = new();
    private readonly ContainsItemParser _containsItemParser = new();
    private readonly LessParser _lessParser = new();
    private readonly GreaterParser _greaterParser = new();
    private readonly AndParser _andParser = new();
    private readonly OrParser _orParser = new();
    private readonly FieldDynamicParser _fieldDynamicParser = new();
    /// <summary>
    /// Assigned in the constructor rather than inline, because it needs the name generator.
    /// </summary>
    private readonly FormatTextParser _formatTextParser;
    private readonly AddFileParser _addFileParser = new();
    private readonly ScanCodeParser _scanCodeParser = new();
    private readonly SyncDatabaseParser _syncDatabaseParser = new();
    private readonly ShowMessageParser _showMessageParser = new();
    private readonly ScriptParser _scriptParser = new();

    /// <summary>
    /// View parsers. The form, tab bar, wizard and grid parsers also handle the child items of
    /// their views: sections and fields, tabs, pages and cells, both when loading and when saving.
    /// </summary>
    private readonly TileGroupParser _tileGroupParser = new();
    private readonly ListParser _listParser = new();
    private readonly FormParser _formParser = new();
    private readonly TabBarParser _tabBarParser = new();
    private readonly WizardParser _wizardParser = new();
    private readonly GridParser _gridParser = new();
    private readonly ImageParser _imageParser = new();
    private readonly BarChartParser _barChartParser = new();
    private readonly DonutChartParser _donutChartParser = new();
    private readonly TextViewParser _textViewParser = new();
    private readonly TreeViewParser _treeViewParser = new();
    private readonly SchedulerViewParser _schedulerViewParser = new();

    /// <summary>
    /// Notes load at top level.
    /// </summary>
    private readonly NoteParser _noteParser = new();

#pragma warning disable CS0618 // The obsolete parsers are kept to read files written in the older formats.
    /// <summary>
    /// None of these parsers appears in SaveWorkflowItem; they are only used while loading.
    /// </summary>
    private readonly MobileTransitionParser _mobileTransitionParser = new();
    private readonly DataTransitionParser _dataTransitionParser = new();
    private readonly RouteViewParser _routeViewParser = new();
    private readonly TileViewParser _tileViewParser = new();
    private readonly ListViewParser _listViewParser = new();
    private readonly DetailViewParser _detailViewParser = new();
    private readonly TabViewParser _tabViewParser = new();
    private readonly LayoutViewParser _layoutViewParser = new();
    private readonly ImageViewParser _imageViewParser = new();
    private readonly IfActionParser _ifActionParser = new();
    private readonly SwitchOnValueActionParser _switchOnValueActionParser = new();
    private readonly CreateEntityActionParser _createEntityActionParser = new();
    private readonly SetAttributeActionParser _setAttributeActionParser = new();
    private readonly FindEntityActionParser _findEntityActionParser = new();
    private readonly GetEntityActionParser _getEntityActionParser = new();
    private readonly GetAttributeActionParser _getAttributeActionParser = new();
    /// <summary>
    /// Assigned in the constructor for the same reason as _formatTextParser.
    /// </summary>
    private readonly FormatTextActionParser _formatTextActionParser;
    private readonly AddFileActionParser _addFileActionParser = new();
    private readonly ScanActionParser _scanActionParser = new();
    private readonly SyncActionParser _syncActionParser = new();
    private readonly ShowMessageActionParser _showMessageActionParser = new();
    private readonly ScriptActionParser _scriptActionParser = new();

    /// <summary>
    /// Only the two format-text parsers receive the generator. Every other parser is built inline
    /// without arguments, so the generator has no effect on any other record kind.
    /// </summary>
    public WorkflowItemParser(INameGenerator nameGenerator)
    {
        _formatTextParser = new FormatTextParser(nameGenerator);
        _formatTextActionParser = new FormatTextActionParser(nameGenerator);
    }

    /// <summary>
    /// Items of the workflow's top level are built for the context's workflow (the context itself
    /// or the workflow of the context item). Child items (sections, fields, tabs, pages, tiles,
    /// cases, cells) need a matching container, the context or its direct parent; they are not
    /// added to it, the result names it as Parent. Unknown records (also the null the type
    /// converter gives for an unknown type) yield null.
    /// </summary>
    public LoadWorkflowItemResult? LoadWorkflowItem(WorkflowItemData workflowItemData, EditorEntity context)
    {
        // A Workflow context is used as is, and a WorkflowItem context contributes its Workflow.
        // Any other EditorEntity, or an item whose Workflow is null, leaves this null. For
        // example, a FieldData loaded with a Section as context gets its workflow from that
        // section, so the check passes even though the field is not a top-level item.
        var workflow = context as Workflow ?? (context as WorkflowItem)?.Workflow;
        if (workflow is null)
        {
            // Returns before either switch, so without a workflow even child records are not
            // loaded. This holds although LoadResolvingContext itself never uses the workflow.
            return null;
        }

        // Type patterns are tested in order, and the first case whose type matches the record's
        // runtime type wins. Current and older record kinds share a loader method name; for
        // example, RouteData and RouteViewData both go to a LoadRoute. A null record type-matches
        // no case here, so it reaches the discard and gives null.
        WorkflowItem? item = workflowItemData switch
        {
            ControlEdgeData data => _controlEdgeParser.LoadEdge(data, workflow),
            DataEdgeData data => _dataEdgeParser.LoadEdge(data, workflow),
            MobileTransitionData data => _mobileTransitionParser.LoadEdge(data, workflow),
            DataTransitionData data => _dataTransitionParser.LoadEdge(data, workflow),
            RouteData data => _routeParser.LoadRoute(data, workflow),
            RouteViewData data => _routeViewParser.LoadRoute(data, workflow),
            MenuData data => _menuParser.LoadMenu(data, workflow),
            NoteData data => _noteParser.LoadNote(data, workflow),

            IfData data => _ifParser.LoadAction(data, workflow),
            IfActionData data => _ifActionParser.LoadAction(data, workflow),
            SwitchData data => _switchParser.LoadAction(data, workflow),
            SwitchOnValueActionData data => _switchOnValueActionParser.LoadAction(data, workflow),
            SwitchOnAttributeActionData data => _switchOnAttributeActionParser.LoadAction(data, workflow),
            CreateEntityData data => _createEntityParser.LoadAction(data, workflow),
            CreateEntityActionData data => _createEntityActionParser.LoadAction(data, workflow),
            EditEntityData data => _editEntityParser.LoadAction(data, workflow),
            SetAttributeActionData data => _setAttributeActionParser.LoadAction(data, workflow),
            FindEntityData data => _findEntityParser.LoadAction(data, workflow),
            FindEntityActionData data => _findEntityActionParser.LoadAction(data, workflow),
            AccessEntityData data => _accessEntityParser.LoadAction(data, workflow),
            GetEntityActionData data => _getEntityActionParser.LoadAction(data, workflow),
            AccessAttributeData data => _accessAttributeParser.LoadAction(data, workflow),
            GetAttributeActionData data => _getAttributeActionParser.LoadAction(data, workflow),
            EqualsData data => _equalsParser.LoadAction(data, workflow),
            NegateData data => _negateParser.LoadAction(data, workflow),
            ContainsItemData data => _containsItemParser.LoadAction(data, workflow),
            LessData data => _lessParser.LoadAction(data, workflow),
            GreaterData data => _greaterParser.LoadAction(data, workflow),
            AndData data => _andParser.LoadAction(data, workflow),
            OrData data => _orParser.LoadAction(data, workflow),
            FieldDynamicData data => _fieldDynamicParser.LoadAction(data, workflow),
            FormatTextData data => _formatTextParser.LoadAction(data, workflow),
            FormatTextActionData data => _formatTextActionParser.LoadAction(data, workflow),
            AddFileData data => _addFileParser.LoadAction(data, workflow),
            AddFileActionData data => _addFileActionParser.LoadAction(data, workflow),
            ScanCodeData data => _scanCodeParser.LoadAction(data, workflow),
            ScanActionData data => _scanActionParser.LoadAction(data, workflow),
            SyncDatabaseData data => _syncDatabaseParser.LoadAction(data, workflow),
            SyncActionData data => _syncActionParser.LoadAction(data, workflow),
            ShowMessageData data => _showMessageParser.LoadAction(data, workflow),
            ShowMessageActionData data => _showMessageActionParser.LoadAction(data, workflow),
            ScriptData data => _scriptParser.LoadAction(data, workflow),
            ScriptActionData data => _scriptActionParser.LoadAction(data, workflow),

            TileGroupData data => _tileGroupParser.LoadTileGroup(data, workflow),
            TileViewData data => _tileViewParser.LoadTileGroup(data, workflow),
            ListData data => _listParser.LoadList(data, workflow),
            ListViewData data => _listViewParser.LoadList(data, workflow),
            FormData data => _formParser.LoadForm(data, workflow),
            DetailViewData data => _detailViewParser.LoadForm(data, workflow),
            TabBarData data => _tabBarParser.LoadTabBar(data, workflow),
            TabViewData data => _tabViewParser.LoadTabBar(data, workflow),
            WizardData data => _wizardParser.LoadWizard(data, workflow),
            GridData data => _gridParser.LoadGrid(data, workflow),
            LayoutViewData data => _layoutViewParser.LoadGrid(data, workflow),
            ImageData data => _imageParser.LoadImage(data, workflow),
            ImageViewData data => _imageViewParser.LoadImage(data, workflow),
            BarChartData data => _barChartParser.LoadBarChart(data, workflow),
            DonutChartData data => _donutChartParser.LoadDonutChart(data, workflow),
            TextViewData data => _textViewParser.LoadTextView(data, workflow),
            TreeViewData data => _treeViewParser.LoadTreeView(data, workflow),
            SchedulerViewData data => _schedulerViewParser.LoadSchedulerView(data, workflow),
            _ => null
        };

        // If a parser returns null for a matched top-level record, the record falls through to the
        // child switch. None of the top-level record types is listed there, so the call then
        // returns null.
        if (item is not null)
        {
            // Parent is not set for top-level items; only the child path fills it in.
            return new LoadWorkflowItemResult { Item = item };
        }

        // Each child record names the container type it needs. Tile is the only case with an extra
        // filter: MobileWorkflowItem is a broad type, so the predicate narrows it to TileGroup or
        // Menu. A tile loaded where neither the context nor its parent is one of those two gives
        // null.
        return workflowItemData switch
        {
            SectionData data => LoadResolvingContext<Form>(context, form => _formParser.LoadSection(data, form)),
            FieldData data => LoadResolvingContext<Section>(context, section => _formParser.LoadField(data, section)),
            TabData data => LoadResolvingContext<TabBar>(context, tabBar => _tabBarParser.LoadTab(data, tabBar)),
            PageData data => LoadResolvingContext<Wizard>(context, wizard => _wizardParser.LoadPage(data, wizard)),
            TileData data => LoadResolvingContext<MobileWorkflowItem>(context, parent => _tileParser.LoadTile(data, parent), p => p is TileGroup or Menu),
            CaseData data => LoadResolvingContext<SwitchAction>(context, action => _caseParser.LoadCase(data, action)),
            CellData data => LoadResolvingContext<Grid>(context, grid => _gridParser.LoadCell(data, grid)),
            _ => null
        };
    }
#pragma warning restore CS0618

    /// <summary>
    /// Tries the context itself, then its direct parent; null when neither is a matching container.
    /// </summary>
    private static LoadWorkflowItemResult? LoadResolvingContext<TParent>(EditorEntity context, Func<TParent, WorkflowItem> load, Predicate<TParent>? matches = null)
        where TParent : WorkflowItem
    {
        // Without a predicate, any instance of TParent is accepted, so the type test alone
        // decides.
        matches ??= _ => true;

        // The context is checked before its parent, so when both match, the context is used. For a
        // FieldData: a Section context is used directly; a Field context whose Parent is a Section
        // resolves to that section; a Form context matches neither and gives null. Only one level
        // up is checked, and a context that is not a WorkflowItem has only itself checked.
        var parent = context is TParent item && matches(item)
            ? item
            : (context as WorkflowItem)?.Parent is TParent itemParent && matches(itemParent) ? itemParent : null;
        if (parent is null)
        {
            // Returns before load runs, so the loader is never called without a container.
            return null;
        }

        // The same container that was passed to load comes back as Parent, so the caller can
        // attach the new item to it.
        return new LoadWorkflowItemResult { Item = load(parent), Parent = parent };
    }

    /// <summary>
    /// Returns null for an item type no parser writes (a SwitchOnValueAction has only the
    /// obsolete reader), so callers leave such items out.
    /// </summary>
    public WorkflowItemData? SaveWorkflowItem(WorkflowItem workflowItem)
    {
        // Only current item types are listed, plus SwitchOnAttributeAction, so any other type,
        // including SwitchOnValueAction, falls to the discard. Case order matters if item types
        // derive from one another, because the first matching case wins. Equals is qualified with
        // its namespace because inside a class the bare name would find the inherited
        // object.Equals method rather than the entity type.
        return workflowItem switch
        {
            ControlEdge edge => _controlEdgeParser.SaveEdge(edge),
            DataEdge edge => _dataEdgeParser.SaveEdge(edge),
            Route route => _routeParser.SaveRoute(route),
            Menu menu => _menuParser.SaveMenu(menu),
            Tile tile => _tileParser.SaveTile(tile),
            Note note => _noteParser.SaveNote(note),

            If action => _ifParser.SaveAction(action),
            Switch action => _switchParser.SaveAction(action),
#pragma warning disable CS0618 // SwitchOnAttributeAction is obsolete but still written by its own parser.
            SwitchOnAttributeAction action => _switchOnAttributeActionParser.SaveAction(action),
#pragma warning restore CS0618
            Case @case => _caseParser.SaveCase(@case),
            CreateEntity action => _createEntityParser.SaveAction(action),
            EditEntity action => _editEntityParser.SaveAction(action),
            FindEntity action => _findEntityParser.SaveAction(action),
            AccessEntity action => _accessEntityParser.SaveAction(action),
            AccessAttribute action => _accessAttributeParser.SaveAction(action),
            Entities.Equals action => _equalsParser.SaveAction(action),
            Negate action => _negateParser.SaveAction(action),
            ContainsItem action => _containsItemParser.SaveAction(action),
            Less action => _lessParser.SaveAction(action),
            Greater action => _greaterParser.SaveAction(action),
            And action => _andParser.SaveAction(action),
            Or action => _orParser.SaveAction(action),
            FieldDynamic action => _fieldDynamicParser.SaveAction(action),
            FormatText action => _formatTextParser.SaveAction(action),
            AddFile action => _addFileParser.SaveAction(action),
            ScanCode action => _scanCodeParser.SaveAction(action),
            SyncDatabase action => _syncDatabaseParser.SaveAction(action),
            ShowMessage action => _showMessageParser.SaveAction(action),
            Script action => _scriptParser.SaveAction(action),

            TileGroup view => _tileGroupParser.SaveTileGroup(view),
            List view => _listParser.SaveList(view),
            Form view => _formParser.SaveForm(view),
            Section section => _formParser.SaveSection(section),
            Field field => _formParser.SaveField(field),
            TabBar view => _tabBarParser.SaveTabBar(view),
            Tab tab => _tabBarParser.SaveTab(tab),
            Wizard view => _wizardParser.SaveWizard(view),
            Page page => _wizardParser.SavePage(page),
            Grid view => _gridParser.SaveGrid(view),
            Cell cell => _gridParser.SaveCell(cell),
            Image view => _imageParser.SaveImage(view),
            BarChart view => _barChartParser.SaveBarChart(view),
            DonutChart view => _donutChartParser.SaveDonutChart(view),
            TextView view => _textViewParser.SaveTextView(view),
            TreeView view => _treeViewParser.SaveTreeView(view),
            SchedulerView view => _schedulerViewParser.SaveSchedulerView(view),
            _ => null
        };
    }
}
