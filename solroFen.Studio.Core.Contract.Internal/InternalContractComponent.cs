using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Contract.Internal
{
    /// <summary>
    /// Contributes the core framework services so other components can resolve them. Its name is
    /// the namespace, or empty if the type has none.
    /// </summary>
    public class InternalContractComponent : IComponent, IServiceContributor
    {
        public string Name => typeof(InternalContractComponent).Namespace ?? string.Empty;

        /// <summary>
        /// Registers the workspace, the studio context, the commanding service, the name generator
        /// and the type-name converter with the given registry.
        /// </summary>
        public void RegisterServices(IServiceRegistry registry)
        {
            registry.RegisterService<Workspace>();
            registry.RegisterService<StudioContext>();
            registry.RegisterService<Commanding>();
            registry.RegisterService<INameGenerator, NameGenerator>();
            registry.RegisterService<ITypeToNaturalLanguageConverter, TypeToNaturalLanguageConverter>();
        }

        public void Initialize(Commanding commanding)
        {
        }
    }
}
