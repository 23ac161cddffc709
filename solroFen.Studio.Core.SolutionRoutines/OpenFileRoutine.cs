/*
 * Opens a file in an editor, reusing one already bound to that file. Otherwise it creates one with
 * the file's default editor manager, and then brings the editor to the front.
 */
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.SolutionRoutines;

public class OpenFileRoutine : IFileOpener
{
    private readonly Workspace _workspace;
    private readonly IEditorManagerRepository _editorRepository;
    private readonly IDocumentPresenter _documentPresenter;
    private readonly ILogger _logger;

    public OpenFileRoutine(Workspace workspace, IEditorManagerRepository editorRepository,
        IDocumentPresenter documentManager, ILogger logger)
    {
        _workspace = workspace;
        _editorRepository = editorRepository;
        _documentPresenter = documentManager;
        _logger = logger;
    }

    /// <summary>
    /// Matching is by reference on the File property. Opening the same file twice activates the
    /// existing editor instead of creating a second one.
    /// </summary>
    public async Task OpenFileAsync(FileAsset file)
    {
        // Find existing editor
        Editor? editor = _workspace.Editors.FirstOrDefault(e => e.File == file);

        if (editor is null)
        {
            editor = await OpenFileCoreAsync(file);
        }

        // Null here means no editor manager could create an editor, and the call ends without
        // showing anything.
        if (editor is not null)
        {
            _documentPresenter.ActivateDocument(editor);
        }
    }

    /// <summary>
    /// Creates the editor, registers it in the workspace documents, opens its view and then loads
    /// its content. The editor's Model is what is registered and returned, and its View is what is
    /// opened.
    /// </summary>
    private async Task<Editor?> OpenFileCoreAsync(FileAsset file)
    {
        var manager = _editorRepository.GetDefaultEditorManagerForFile(file);

        if (manager is null)
        {
            return null;
        }

        // Create editor only
        var result = manager.CreateEditor(file);
        if (result is null)
        {
            return null;
        }

        var editor = result.Model;

        // Add to workspace but DO NOT show yet
        _workspace.Documents.Add(editor);

        _documentPresenter.OpenDocument(result.View);

        await manager.LoadAsync(editor);

        _logger.Log($"Opened file '{file}' with editor '{manager.Id}'.");

        return editor;
    }
}
