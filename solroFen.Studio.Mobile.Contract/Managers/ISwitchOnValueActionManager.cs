/*
 * Declares operations to create and delete switch-on-value actions within a workflow, and to add,
 * reorder and remove their cases.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers
{
    public interface ISwitchOnValueActionManager
    {
        SwitchOnValueAction CreateSwitchOnValueAction(Workflow workflow, Point position);
        void DeleteSwitchOnValueAction(SwitchOnValueAction switchOnValueAction);
        Case CreateCase(SwitchOnValueAction switchAction);
        /// <summary>
        /// Identifies the case to reorder by its old index rather than by a Case reference.
        /// </summary>
        void MoveCase(SwitchOnValueAction switchAction, int oldIndex, int newIndex);
        void DeleteCase(Case switchCase);
    }
}
