using solroFen.Studio.Core.Contract;

using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.InformationService.Contract;

namespace solroFen.Studio.InformationService.Caching
{
    /// <summary>
    /// Plugs the caching service into the component registry.
    /// </summary>
    public class CachingComponent : IComponent, IServiceContributor
    {
        /// <summary>
        /// The name of the component.
        /// </summary>
        public string Name => typeof(CachingComponent).Namespace ?? string.Empty;

        /// <summary>
        /// Registers services in the service registry.
        /// </summary>
        /// <param name="registry">The service registry.</param>
        [Obsolete]
        public void RegisterServices(IServiceRegistry registry)
        {
            // Each request for ICacheManager is resolved to CacheManager.
            registry.RegisterService<ICacheManager, CacheManager>();
        }
    }
}
