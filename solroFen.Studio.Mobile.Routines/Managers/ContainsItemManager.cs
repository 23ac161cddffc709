/*
 * Creates contains items as root workflow items at a given position through the generic item
 * creator, and deletes them through the mobile item remover. The class only forwards calls to
 * those two injected services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers
{
    public class ContainsItemManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover) : IContainsItemManager
    {
        private readonly IWorkflowItemCreator _creator = creator;
        private readonly IMobileWorkflowItemRemover _remover = remover;

        public ContainsItem CreateContainsItem(Workflow workflow, Point position)
        {
            // The type's name, "ContainsItem", is passed to the creator as the item's name.
            return _creator.CreateRootItem<ContainsItem>(workflow, position, nameof(ContainsItem));
        }

        public void DeleteContainsItem(ContainsItem containsItem)
        {
            _remover.Remove(containsItem);
        }
    }
}
