/*
 * Creates and deletes edit entity workflow items. Creation goes through the shared workflow item
 * creator, and each new entity starts with one setter. Deletion is handed to the mobile remover.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers
{
    internal class EditEntityManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover, INamingScopeManager namingScopeManager) : IEditEntityManager
    {
        private readonly IWorkflowItemCreator _creator = creator;
        private readonly IMobileWorkflowItemRemover _remover = remover;
        private readonly INamingScopeManager _namingScopeManager = namingScopeManager;

        public EditEntity CreateEditEntity(Workflow workflow, Point position)
        {
            var editEntity = _creator.CreateRootItem<EditEntity>(workflow, position, "EditEntity");

            // The setter is added to the entity's Setters before ApplyNamingScope runs with
            // "Setter". The name that comes back is then assigned to the setter.
            var setter = new Setter(editEntity);
            editEntity.Setters.Add(setter);
            setter.Name = _namingScopeManager.ApplyNamingScope(setter, "Setter");

            return editEntity;
        }

        public void DeleteEditEntity(EditEntity editEntity)
        {
            _remover.Remove(editEntity);
        }
    }
}
