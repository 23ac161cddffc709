/*
 * Plugs this component into the host by registering ModeConverter as the service behind
 * IModeConverter.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Web.Contract;

namespace solroFen.Studio.Web.Mapping
{
    public class MappingComponent : IComponent, IServiceContributor
    {
        /// <summary>
        /// Name is this type's namespace, or an empty string if the type has none.
        /// </summary>
        public string Name => typeof(MappingComponent).Namespace ?? string.Empty;

        public void RegisterServices(IServiceRegistry registry)
        {
            registry.RegisterService<IModeConverter, ModeConverter>();
        }
    }
}
