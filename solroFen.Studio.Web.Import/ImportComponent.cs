/*
 * Registers ImportProjectRoutine as the IProjectImporter service. The component name is this
 * namespace, or an empty string if there is none.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Web.Contract;

namespace solroFen.Studio.Web.Import;

public class ImportComponent : IComponent, IServiceContributor
{
    public string Name => typeof(ImportComponent).Namespace ?? string.Empty;
    
    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<IProjectImporter, ImportProjectRoutine>();
    }
}
