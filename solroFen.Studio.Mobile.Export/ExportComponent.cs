/*
 * Registers the mobile export pipeline with the service registry: ExportProjectRoutine as the
 * IProjectExporter, plus exporters resolved by their concrete type.
 */
namespace solroFen.Studio.Mobile.Export;

using Contract;
using Core.Contract;
using Core.Contract.ExtensionPoints;
using Mobile.Contract;
using Resources;

public class ExportComponent : IComponent, IServiceContributor
{
    /// <summary>
    /// Uses the namespace text, or an empty string when the type has no namespace.
    /// </summary>
    public string Name => typeof(ExportComponent).Namespace ?? string.Empty;

    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<IProjectExporter, ExportProjectRoutine>();
        registry.RegisterService<ContractExporter>();
        registry.RegisterService<ContractClassExporter>();
        registry.RegisterService<BaseClassExporter>();
        registry.RegisterService<WorkflowExporter>();
        registry.RegisterService<ResourcesExporter>();
        registry.RegisterService<SettingsExporter>();
        registry.RegisterService<VersionsExporter>();
    }
}
