/*
 * Collects in one contract a creation method for each mobile workflow item type. Each one takes
 * the target workflow and a canvas point and returns the new item typed as its concrete class.
 * Besides creation, the contract can tell whether an item already has an outgoing control edge. It
 * also redeclares the bulk removal it inherits from the base item manager.
 */
using System.Collections.Generic;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

/// <summary>
/// Creates every kind of mobile workflow item at a canvas position in one place, instead of going
/// through each item's own manager. As the item manager of the mobile workflow editor it also
/// makes the edits common to all workflow items.
/// </summary>
public interface IMobileWorkflowItemManager : IWorkflowItemBaseManager
{
    // Mobile
    ControlEdge CreateControlEdge(Workflow workflow, Point position);
    /// <summary>
    /// Answers whether the given item already has an outgoing control edge, so callers can check
    /// before connecting another one.
    /// </summary>
    bool HasOutgoingControlEdge(MobileWorkflowItem item);
    DataEdge CreateDataEdge(Workflow workflow, Point position);
    Route CreateRoute(Workflow workflow, Point position);
    If CreateIf(Workflow workflow, Point position);
    Switch CreateSwitch(Workflow workflow, Point position);
    SwitchOnAttributeAction CreateSwitchOnAttributeAction(Workflow workflow, Point position);
    CreateEntity CreateCreateEntity(Workflow workflow, Point position);
    EditEntity CreateEditEntity(Workflow workflow, Point position);
    FindEntity CreateFindEntity(Workflow workflow, Point position);
    AccessEntity CreateAccessEntity(Workflow workflow, Point position);
    AccessAttribute CreateAccessAttribute(Workflow workflow, Point position);
    Equals CreateEquals(Workflow workflow, Point position);
    Negate CreateNegate(Workflow workflow, Point position);
    ContainsItem CreateContainsItem(Workflow workflow, Point position);
    Less CreateLess(Workflow workflow, Point position);
    Greater CreateGreater(Workflow workflow, Point position);
    Or CreateOr(Workflow workflow, Point position);
    And CreateAnd(Workflow workflow, Point position);
    FieldDynamic CreateFieldDynamic(Workflow workflow, Point position);
    AddFile CreateAddFile(Workflow workflow, Point position);
    SyncDatabase CreateSyncDatabase(Workflow workflow, Point position);
    ScanCode CreateScanCode(Workflow workflow, Point position);
    ShowMessage CreateShowMessage(Workflow workflow, Point position);
    Script CreateScript(Workflow workflow, Point position);
    FormatText CreateFormatText(Workflow workflow, Point position);
    TabBar CreateTabBar(Workflow workflow, Point position);
    Wizard CreateWizard(Workflow workflow, Point position);
    Grid CreateGrid(Workflow workflow, Point position);
    TileGroup CreateTileGroup(Workflow workflow, Point position);
    /// <summary>
    /// Has the same signature as CreateList in the list manager, and CreateMenu likewise matches
    /// the menu manager, so both contracts can produce the same item type.
    /// </summary>
    List CreateList(Workflow workflow, Point position);
    Form CreateForm(Workflow workflow, Point position);
    Menu CreateMenu(Workflow workflow, Point position);
    BarChart CreateBarChart(Workflow workflow, Point position);
    DonutChart CreateDonutChart(Workflow workflow, Point position);
    Image CreateImage(Workflow workflow, Point position);
    TreeView CreateTreeView(Workflow workflow, Point position);
    TextView CreateTextView(Workflow workflow, Point position);
    SchedulerView CreateSchedulerView(Workflow workflow, Point position);
    /// <summary>
    /// The new modifier hides the RemoveRange inherited from IWorkflowItemBaseManager, which has
    /// the same signature. A call through this interface binds to this declaration, a call through
    /// the base interface binds to the base one, and an implementation may give the two separate
    /// bodies.
    /// </summary>
    new void RemoveRange(IEnumerable<WorkflowItem> items);

    /// <summary>
    /// Notes are created the same way, from a workflow and a canvas point.
    /// </summary>
    Note CreateNote(Workflow workflow, Point position);
}
