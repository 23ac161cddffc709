using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Shell.ImageViewer;

/// <summary>
/// Backs the image viewer: the path of the image file on disk.
/// </summary>
public class ImageEditorViewModel : EditorViewModel
{
    private readonly IFileSystem _fileSystem;

    public ImageEditorViewModel(ImageEditor editor, IEditorManager manager, IDocumentCloser documentCloser, IFileSystem fileSystem)
        : base(editor, manager, documentCloser)
    {
        _fileSystem = fileSystem;
    }

    public string ImagePath => _fileSystem.GetAbsolutePath(Editor.File);
}
