/*
 * Plugs the mobile import feature into the host: the component takes its namespace as its name and
 * registers ImportProjectRoutine as the IProjectImporter service.
 */
namespace solroFen.Studio.Mobile.Import
{
    using solroFen.Studio.Core.Contract;
    using solroFen.Studio.Core.Contract.ExtensionPoints;

    using solroFen.Studio.Mobile.Contract;

    /// <summary>
    /// Component that import mobile projects
    /// </summary>
    /// <seealso cref="solroFen.Studio.Core.Contract.IComponent" />
    /// <seealso cref="solroFen.Studio.Core.Contract.ExtensionPoints.IServiceContributor" />
    public class ImportComponent : IComponent, IServiceContributor
    {
        /// <inheritdoc />
        public string Name => typeof(ImportComponent).Namespace ?? string.Empty;

        /// <inheritdoc />
        public void RegisterServices(IServiceRegistry registry)
        {
            // Only the interface is exposed to consumers, because ImportProjectRoutine stays
            // internal to this assembly.
            registry.RegisterService<IProjectImporter, ImportProjectRoutine>();
        }
    }
}
