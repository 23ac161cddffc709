/*
 * Creates an image viewer for a file asset by pairing an ImageEditor with a view. The view's model
 * receives this manager, the document closer and the file system, which is used to resolve the
 * file's absolute path.
 */
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Shell.Resources;

namespace solroFen.Studio.Core.Shell.ImageViewer;

/// <summary>
/// Opens the image files of any project in a viewer. The view reads the file itself, so there is
/// nothing to load or save.
/// </summary>
public class ImageEditorManager : IEditorManager
{
    private readonly IDocumentCloser _documentCloser;
    private readonly IFileSystem _fileSystem;

    public ImageEditorManager(IDocumentCloser documentCloser, IFileSystem fileSystem)
    {
        _documentCloser = documentCloser;
        _fileSystem = fileSystem;
    }

    public string Id => "Pit.Studio.ImageEditor";

    public string Name => Translations.ImageViewer;

    public string Icon => "ImageIcon";

    /// <summary>
    /// With no project type, the manager is not tied to one kind of project.
    /// </summary>
    public Type? ProjectType => null;

    /// <summary>
    /// Offers no menu entry for creating new documents.
    /// </summary>
    public DocumentCreationMenuEntry? DocumentCreationMenuEntry => null;

    public EditorCreationResult? CreateEditor(FileAsset file)
    {
        // Each call builds a new editor, view and view model; nothing is cached between calls.
        var editor = new ImageEditor(file);
        var view = new ImageEditorView
        {
            DataContext = new ImageEditorViewModel(editor, this, _documentCloser, _fileSystem)
        };

        return new EditorCreationResult(view, editor);
    }

    /// <summary>
    /// Completes at once, because the view reads the image file itself.
    /// </summary>
    public Task LoadAsync(Editor editor)
    {
        return Task.CompletedTask;
    }

    public void Save(Editor editor)
    {
    }
}
