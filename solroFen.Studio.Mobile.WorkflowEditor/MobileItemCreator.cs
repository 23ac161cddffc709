/*
 * Maps each Create command that adds a top-level workflow item to a delegate that calls the
 * matching creation method of the mobile item manager. The table is filled once, when the class is
 * first used, and is only read after that. CommandIds hands its keys to the editor view, which
 * builds one routed command and one command binding per key. Create looks a command up and runs
 * its delegate with the manager, workflow and position it is given.
 */
using System;
using System.Collections.Generic;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;

namespace solroFen.Studio.Mobile.WorkflowEditor
{
    /// <summary>
    /// The Create commands of <see cref="MobileConstants.Commands"/> that add a top-level item to a
    /// workflow, each joined to the method of the mobile item manager that creates that kind of
    /// item at a canvas position.
    /// </summary>
    public static class MobileItemCreator
    {
        /// <summary>
        /// The delegates take the manager as an argument, so this static table holds no manager or
        /// workflow, and one table serves every open editor. Entries are set through the indexer,
        /// so two command constants with the same string value would not throw; the later entry
        /// would replace the earlier one. Keys use the default string comparer, so ids must match
        /// exactly, case included. A new kind of top-level item needs only an entry here to get its
        /// routed command and binding in the view.
        /// </summary>
        private static readonly Dictionary<string, Func<IMobileWorkflowItemManager, Workflow, Point, WorkflowItem>> Creators = new()
        {
            [MobileConstants.Commands.CreateControlEdge] = (m, w, p) => m.CreateControlEdge(w, p),
            [MobileConstants.Commands.CreateDataEdge] = (m, w, p) => m.CreateDataEdge(w, p),
            [MobileConstants.Commands.CreateRoute] = (m, w, p) => m.CreateRoute(w, p),
            [MobileConstants.Commands.CreateIf] = (m, w, p) => m.CreateIf(w, p),
            [MobileConstants.Commands.CreateSwitch] = (m, w, p) => m.CreateSwitch(w, p),
            [MobileConstants.Commands.CreateSwitchOnAttributeAction] = (m, w, p) => m.CreateSwitchOnAttributeAction(w, p),
            [MobileConstants.Commands.CreateCreateEntity] = (m, w, p) => m.CreateCreateEntity(w, p),
            [MobileConstants.Commands.CreateEditEntity] = (m, w, p) => m.CreateEditEntity(w, p),
            [MobileConstants.Commands.CreateFindEntity] = (m, w, p) => m.CreateFindEntity(w, p),
            [MobileConstants.Commands.CreateAccessEntity] = (m, w, p) => m.CreateAccessEntity(w, p),
            [MobileConstants.Commands.CreateAccessAttribute] = (m, w, p) => m.CreateAccessAttribute(w, p),
            [MobileConstants.Commands.CreateEquals] = (m, w, p) => m.CreateEquals(w, p),
            [MobileConstants.Commands.CreateNegate] = (m, w, p) => m.CreateNegate(w, p),
            [MobileConstants.Commands.CreateContainsItem] = (m, w, p) => m.CreateContainsItem(w, p),
            [MobileConstants.Commands.CreateLess] = (m, w, p) => m.CreateLess(w, p),
            [MobileConstants.Commands.CreateGreater] = (m, w, p) => m.CreateGreater(w, p),
            [MobileConstants.Commands.CreateOr] = (m, w, p) => m.CreateOr(w, p),
            [MobileConstants.Commands.CreateAnd] = (m, w, p) => m.CreateAnd(w, p),
            [MobileConstants.Commands.CreateFieldDynamic] = (m, w, p) => m.CreateFieldDynamic(w, p),
            [MobileConstants.Commands.CreateFormatText] = (m, w, p) => m.CreateFormatText(w, p),
            [MobileConstants.Commands.CreateAddFile] = (m, w, p) => m.CreateAddFile(w, p),
            [MobileConstants.Commands.CreateSyncDatabase] = (m, w, p) => m.CreateSyncDatabase(w, p),
            [MobileConstants.Commands.CreateScanCode] = (m, w, p) => m.CreateScanCode(w, p),
            [MobileConstants.Commands.CreateShowMessage] = (m, w, p) => m.CreateShowMessage(w, p),
            [MobileConstants.Commands.CreateScript] = (m, w, p) => m.CreateScript(w, p),
            [MobileConstants.Commands.CreateTileGroup] = (m, w, p) => m.CreateTileGroup(w, p),
            [MobileConstants.Commands.CreateList] = (m, w, p) => m.CreateList(w, p),
            [MobileConstants.Commands.CreateForm] = (m, w, p) => m.CreateForm(w, p),
            [MobileConstants.Commands.CreateTabBar] = (m, w, p) => m.CreateTabBar(w, p),
            [MobileConstants.Commands.CreateWizard] = (m, w, p) => m.CreateWizard(w, p),
            [MobileConstants.Commands.CreateGrid] = (m, w, p) => m.CreateGrid(w, p),
            [MobileConstants.Commands.CreateMenu] = (m, w, p) => m.CreateMenu(w, p),
            [MobileConstants.Commands.CreateBarChart] = (m, w, p) => m.CreateBarChart(w, p),
            [MobileConstants.Commands.CreateDonutChart] = (m, w, p) => m.CreateDonutChart(w, p),
            [MobileConstants.Commands.CreateImage] = (m, w, p) => m.CreateImage(w, p),
            [MobileConstants.Commands.CreateTreeView] = (m, w, p) => m.CreateTreeView(w, p),
            [MobileConstants.Commands.CreateTextView] = (m, w, p) => m.CreateTextView(w, p),
            [MobileConstants.Commands.CreateSchedulerView] = (m, w, p) => m.CreateSchedulerView(w, p),
            [MobileConstants.Commands.CreateNote] = (m, w, p) => m.CreateNote(w, p),
        };

        /// <summary>
        /// The ids of the commands that create a top-level item.
        /// </summary>
        public static IReadOnlyCollection<string> CommandIds => Creators.Keys;

        /// <summary>
        /// Creates the item of the command at the position through the manager, which records it for
        /// undo; null for a command that creates no top-level item, or when the manager creates
        /// none.
        /// </summary>
        public static WorkflowItem? Create(IMobileWorkflowItemManager manager, string commandId, Workflow workflow, Point position)
        {
            // A command missing from the table, such as the child command CreateCase, yields null
            // without calling the manager. For CreateIf, the delegate calls
            // manager.CreateIf(workflow, position) and returns its item as it is, so the caller
            // must handle a null result. CreateItem in the view model selects the item only when
            // it is not null. A null commandId makes TryGetValue throw ArgumentNullException.
            return Creators.TryGetValue(commandId, out var create) ? create(manager, workflow, position) : null;
        }
    }
}
