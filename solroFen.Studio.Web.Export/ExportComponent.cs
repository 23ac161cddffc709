/*
 * Registers ExportProjectRoutine as the IProjectExporter service; the component is named after its
 * namespace, falling back to an empty string.
 */
namespace solroFen.Studio.Web.Export;

using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Web.Contract;

public class ExportComponent : IComponent, IServiceContributor
{
    public string Name => typeof(ExportComponent).Namespace ?? string.Empty;

    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<IProjectExporter, ExportProjectRoutine>();
    }
}
