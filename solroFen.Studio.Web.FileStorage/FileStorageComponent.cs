/*
 * Registers the web file-storage repositories for workflows, menus, cockpits and projects with the
 * service registry, under a component name taken from its namespace.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Web.Contract;

namespace solroFen.Studio.Web.FileStorage;

public class FileStorageComponent : IComponent, IServiceContributor
{
  /// <summary>
  /// Falls back to an empty string when the namespace is null.
  /// </summary>
  public string Name => typeof(FileStorageComponent).Namespace ?? string.Empty;

  public void RegisterServices(IServiceRegistry registry)
  {
    registry.RegisterService<IWebWorkflowRepository, WebWorkflowRepository>();
    registry.RegisterService<IMenuRepository, MenuRepository>();
    registry.RegisterService<ICockpitRepository, CockpitRepository>();
    registry.RegisterService<IProjectRepository, ProjectRepository>();
  }
}
