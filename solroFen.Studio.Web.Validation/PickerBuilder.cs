/*
 * Inserts a select-list item named "Picker" into a workflow and makes it the target of a source
 * item. SetupPicker first deletes the source item's outgoing WebEdge, if it has one, so that the
 * new edge replaces it. It then creates the list, sets its mode to SelectList and its class to the
 * given binding, and connects the source to it.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation;

internal class PickerBuilder
{
    private readonly IWebEdgeManager _edgeManager;
    private readonly IListManager _listManager;
    private readonly IWorkflowItemCreator _creator;

    public PickerBuilder(IListManager listManager, IWorkflowItemCreator creator, IWebEdgeManager edgeManager)
    {
        _listManager = listManager;
        _creator = creator;
        _edgeManager = edgeManager;
    }

    public List SetupPicker(WebWorkflowItem sourceItem, WorkflowItem root, DomainClass binding)
    {
        if (sourceItem.OutgoingEdge is WebEdge outgoingEdge)
        {
            _edgeManager.DeleteEdge(outgoingEdge);
        }

        // The picker is placed 100 units to the right of the root's right edge and at the root's
        // Y. For example, a root at X 50 with width 200 puts the picker at X 350.
        var position = new Point
        {
            X = root.Position.X + root.Size.Width + 100,
            Y = root.Position.Y
        };

        List picker = _creator.CreateRootItem<List>(sourceItem.Workflow, position, "Picker");
        _listManager.SetMode(picker, ListMode.SelectList);
        _listManager.SetClass(picker, binding);

        _edgeManager.CreateEdge(sourceItem, picker);
        return picker;
    }
}
