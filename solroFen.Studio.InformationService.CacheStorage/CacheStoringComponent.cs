/*
 * Plugs the cache storage into the host's service registration by mapping the repository contract
 * to its internal implementation.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.InformationService.Contract;

namespace solroFen.Studio.InformationService.CacheStorage;

public class CacheStoringComponent : IComponent, IServiceContributor
{
    /// <inheritdoc />
    public string Name => typeof(CacheStoringComponent).Namespace ?? string.Empty;
    /// <inheritdoc />
    public void RegisterServices(IServiceRegistry registry)
    {
        // The implementation is internal, so other assemblies can reach it only through this
        // contract.
        registry.RegisterService<ICacheRepository, CacheRepository>();
    }
}
