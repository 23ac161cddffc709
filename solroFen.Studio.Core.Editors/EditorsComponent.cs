/*
 * Plugs the editor registry into the service registry, exposing EditorRegistry under both the
 * IEditorRegistry and IEditorManagerRepository contracts it implements.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Repositories;

namespace solroFen.Studio.Core.Editors
{
    public class EditorsComponent : IComponent, IServiceContributor 
    {
        public string Name => "Pit.Studio.Editors";

        public void RegisterServices(IServiceRegistry registry)
        {
            registry.RegisterService<IEditorRegistry, EditorRegistry>();
            registry.RegisterService<IEditorManagerRepository, EditorRegistry>();
        }
    }
}
