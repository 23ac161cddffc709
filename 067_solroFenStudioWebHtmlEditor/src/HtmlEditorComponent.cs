using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.TextEditor;

namespace solroFen.Studio.Web.HtmlEditor;
public class HtmlEditorComponent : IComponent, IDocumentContributor, IServiceContributor
{
    /// <summary>
    /// The namespace serves as the editor key for both registering and unregistering, so both calls
    /// always use the same value; it is empty only if the type has no namespace.
    /// </summary>
    public string Name { get => typeof(HtmlEditorComponent).Namespace ?? string.Empty; }

    /// <summary>
    /// Ties files ending in ".html" to a TextEditor that this manager creates.
    /// </summary>
    public void RegisterDocuments(IDocumentRegistry registry)
        => registry.RegisterEditor<TextEditor, HtmlEditorManager>(Name, [".html"]);

    public void RegisterServices(IServiceRegistry registry)
        => registry.RegisterService<HtmlEditorManager>();

    public void UnregisterDocuments(IDocumentRegistry registry)
        => registry.UnregisterEditor(Name);
}
