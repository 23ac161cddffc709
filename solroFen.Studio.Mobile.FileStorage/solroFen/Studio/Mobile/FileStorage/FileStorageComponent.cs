/*
 * Registers the project repository and the mobile workflow repository against their contracts, and
 * the endpoint parser as its own type, with the service registry. The component's name is its
 * namespace, or empty when that is null.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.FileStorage.Parsing;

namespace solroFen.Studio.Mobile.FileStorage;

public class FileStorageComponent : IComponent, IServiceContributor
{
    public string Name => typeof(FileStorageComponent).Namespace ?? string.Empty;

    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<IProjectRepository, ProjectRepository>();
        registry.RegisterService<IMobileWorkflowRepository, MobileWorkflowRepository>();
        registry.RegisterService<EndpointParser>();
    }
}
