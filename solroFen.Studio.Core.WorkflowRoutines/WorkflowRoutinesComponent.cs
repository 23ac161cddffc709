/*
 * Registers each workflow routine implementation against its contract interface in the service
 * registry. WorkflowItemBaseManager takes the creator, modifier, remover and converter interfaces,
 * while the modifier and remover also take the logger and message broker. All of these therefore
 * have to be resolvable from the services available to the registry.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Managers;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;

namespace solroFen.Studio.Core.WorkflowRoutines
{
    public class WorkflowRoutinesComponent : IComponent, IServiceContributor
    {
        /// <summary>
        /// The component is named after its own namespace, falling back to an empty string when
        /// Namespace is null.
        /// </summary>
        public string Name => typeof(WorkflowRoutinesComponent).Namespace ?? string.Empty;

        public void RegisterServices(IServiceRegistry registry)
        {
            registry.RegisterService<INamingScopeManager, NamingScopeManager>();
            registry.RegisterService<IWorkflowItemRemover, WorkflowItemRemover>();
            registry.RegisterService<IWorkflowItemCreator, CreateWorkflowItemRoutine>();
            registry.RegisterService<IWorkflowItemBaseManager, WorkflowItemBaseManager>();
            registry.RegisterService<IWorkflowItemModifier, WorkflowItemModifier>();
            registry.RegisterService<IEdgeManager, EdgeManager>();
            registry.RegisterService<IAttributeLocator, AttributeLocator>();
            registry.RegisterService<ICustomPropertyManager, CustomPropertyManager>();
            registry.RegisterService<INoteManager, NoteManager>();
            registry.RegisterService<IWorkflowLogger, WorkflowLogger>();
        }
    }
}
