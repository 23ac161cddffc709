/*
 * Registers ProjectMigrator as the IProjectMigrator service and names the component after its own
 * namespace, using an empty string when there is none.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Web.Contract;

namespace solroFen.Studio.Web.Migration
{
    public class MigrationComponent : IComponent, IServiceContributor
    {
        public string Name => typeof(MigrationComponent).Namespace ?? string.Empty;

        public void RegisterServices(IServiceRegistry registry)
        {
            registry.RegisterService<IProjectMigrator, ProjectMigrator>();
        }
    }
}
