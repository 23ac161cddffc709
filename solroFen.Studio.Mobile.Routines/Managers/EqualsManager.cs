/*
 * Creates Equals workflow items as root items at a given position through the shared creator,
 * passing "Equals" as the base name. Deletion is handed to the mobile remover, and the class keeps
 * no other state.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers
{
    public class EqualsManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover) : IEqualsManager
    {
        private readonly IWorkflowItemCreator _creator = creator;
        private readonly IMobileWorkflowItemRemover _remover = remover;

        public Equals CreateEquals(Workflow workflow, Point position)
        {
            var equals = _creator.CreateRootItem<Equals>(workflow, position, "Equals");
            return equals;
        }

        public void DeleteEquals(Equals equals)
        {
            _remover.Remove(equals);
        }
    }
}
