using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;

namespace solroFen.Studio.Core.Menus
{
    /// <summary>
    /// Module class for loading and configuring the 
    /// commands menu functionalities used by the application.
    /// </summary>
    public class MenusComponent : IComponent, IServiceContributor
    {
        /// <summary>
        /// The namespace serves as the component name; the empty fallback applies only when there
        /// is no namespace.
        /// </summary>
        public string Name => typeof(MenusComponent).Namespace ?? string.Empty;

        public void RegisterServices(IServiceRegistry registry)
        {
            // Exposes the manager to other components only through IMenuRegistry.
            registry.RegisterService<IMenuRegistry, MenuManager>();
        }
    }
}
