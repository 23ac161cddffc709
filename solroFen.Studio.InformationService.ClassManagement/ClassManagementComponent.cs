/*
 * Plugs class management into the host: the component reports its namespace as its name, or empty
 * if there is none, and registers the preview entity provider and the external class manager
 * against their interfaces.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Classes;

namespace solroFen.Studio.InformationService.ClassManagement
{
    public class ClassManagementComponent : IComponent, IServiceContributor
    {
        public string Name => typeof(ClassManagementComponent).Namespace ?? string.Empty;

        public void RegisterServices(IServiceRegistry registry)
        {
            registry.RegisterService<IPreviewEntityProvider, PreviewEntityProvider>();
            registry.RegisterService<IExternalClassManager, ExternalClassManager>();
        }
    }
}
