/*
 * Plugs HTML editing into the studio: files ending in ".html" open in a text editor managed by
 * HtmlEditorManager, which is also registered as a service, and a command calls the injected file
 * creator. Document and command registrations each have a matching unregister keyed by the same
 * name or command string.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.TextEditor;
using solroFen.Studio.Web.Contract;

namespace solroFen.Studio.Web.HtmlEditor;
public class HtmlEditorComponent : IComponent, IDocumentContributor, IServiceContributor, ICommandContributor
{
    /// <summary>
    /// The command of the editor's document creation entry (see HtmlEditorManager).
    /// </summary>
    private const string AddNewHtmlFileCommand = "Pit.Studio.Project.AddNewHtmlFile";

    private IFileCreator? _fileCreator;

    /// <summary>
    /// Taken from the namespace and used as the key both to register and to unregister the editor,
    /// so the two calls always match.
    /// </summary>
    public string Name { get => typeof(HtmlEditorComponent).Namespace ?? string.Empty; }

    /// <summary>
    /// The command that adds a landing page does nothing until this has supplied the creator.
    /// </summary>
    public void Initialize(IFileCreator fileCreator)
    {
        _fileCreator = fileCreator;
    }

    public void RegisterDocuments(IDocumentRegistry registry)
        => registry.RegisterEditor<TextEditor, HtmlEditorManager>(Name, [".html"]);

    public void RegisterServices(IServiceRegistry registry)
        => registry.RegisterService<HtmlEditorManager>();

    public void UnregisterDocuments(IDocumentRegistry registry)
        => registry.UnregisterEditor(Name);

    public void RegisterCommands(ICommandRegistry registry)
        => registry.RegisterCommand(AddNewHtmlFileCommand, new Command(() => _fileCreator?.CreateHtmlFile()));

    public void UnregisterCommands(ICommandRegistry registry)
        => registry.UnregisterCommand(AddNewHtmlFileCommand);
}
