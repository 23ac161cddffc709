using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;

namespace solroFen.Studio.Core.JsonEditor;

public class JsonEditorComponent : IComponent, IDocumentContributor, IServiceContributor
{
    /// <summary>
    /// This fixed string is the component's identifier, independent of the namespace.
    /// </summary>
    public string Name => "Pit.Studio.JsonEditor";

    /// <summary>
    /// Ties files ending in ".json" to a JsonEditor that the manager creates.
    /// </summary>
    public void RegisterDocuments(IDocumentRegistry registry)
        => registry.RegisterEditor<JsonEditor, JsonEditorManager>(Name, [".json"]);

    public void UnregisterDocuments(IDocumentRegistry registry)
        => registry.UnregisterEditor(Name);

    public void RegisterServices(IServiceRegistry registry)
        => registry.RegisterService<JsonEditorManager>();
}
