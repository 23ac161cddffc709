/*
 * Plugs the web-service connection into the host. It registers the broker under its concrete type
 * and under both service interfaces it implements, along with the session manager and fetchers its
 * constructor chain needs.
 */
namespace solroFen.Studio.InformationService.Connection;

using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.InformationService.Contract;
public class InformationServiceComponent : IComponent, IServiceContributor
{
    /// <summary>
    /// The component name is this class's namespace, or empty if there is none.
    /// </summary>
    public string Name => typeof(InformationServiceComponent).Namespace ?? string.Empty;
    
    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<Broker>();
        registry.RegisterService<IExternalDataSource, Broker>();
        registry.RegisterService<IEntityDescriptorFetcher, Broker>();

        registry.RegisterService<SessionManager>();
        registry.RegisterService<ClassFetcher>();
        registry.RegisterService<EntityFetcher>();
        registry.RegisterService<LanguageFetcher>();
    } 
}
