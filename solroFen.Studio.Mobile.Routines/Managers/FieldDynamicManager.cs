/*
 * Creates FieldDynamic workflow items as root items of a workflow at a given position, passing
 * "FieldDynamic" as the base name to the shared creator. Deletion is handed to the mobile remover,
 * and the class keeps no state beyond its two services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers
{
    public class FieldDynamicManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover) : IFieldDynamicManager
    {
        private readonly IWorkflowItemCreator _creator = creator;
        private readonly IMobileWorkflowItemRemover _remover = remover;

        public FieldDynamic CreateFieldDynamic(Workflow workflow, Point position)
        {
            var fieldDynamic = _creator.CreateRootItem<FieldDynamic>(workflow, position, "FieldDynamic");
            return fieldDynamic;
        }

        public void DeleteFieldDynamic(FieldDynamic fieldDynamic)
        {
            _remover.Remove(fieldDynamic);
        }
    }
}
