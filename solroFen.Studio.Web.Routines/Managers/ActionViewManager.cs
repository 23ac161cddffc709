/*
 * Turns action-view edits into calls on three injected workflow services: the creator builds a
 * root item, the modifier sets named properties and the remover deletes. The class holds no state
 * beyond those service references, so each call stands alone and callers may make them in any
 * order.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Routines.Managers
{
    internal class ActionViewManager : IActionViewManager
    {
        private readonly IWorkflowItemCreator _creator;
        private readonly IWorkflowItemModifier _modifier;
        private readonly IWorkflowItemRemover _remover;

        public ActionViewManager(IWorkflowItemCreator creator, IWorkflowItemModifier modifier, IWorkflowItemRemover remover)
        {
            _creator = creator;
            _modifier = modifier;
            _remover = remover;
        }

        public ActionView CreateAction(Workflow workflow, Point position)
        {
            // The action is created as a root item of the workflow at the given position, with the
            // string "Action" passed through to the creator.
            ActionView action = _creator.CreateRootItem<ActionView>(workflow, position, "Action");
            return action;
        }

        public void SetActionMode(ActionView action, ActionMode actionMode)
        {
            _modifier.SetValue(action, "ActionMode", actionMode);
        }

        public void SetAddress(ActionView action, string value)
        {
            _modifier.SetValue(action, "Address", value);
        }

        public void SetClassFormula(ActionView action, string value)
        {
            _modifier.SetValue(action, "ClassFormula", value);
        }

        public void DeleteAction(ActionView actionView)
        {
            _remover.Remove(actionView);
        }
    }
}
