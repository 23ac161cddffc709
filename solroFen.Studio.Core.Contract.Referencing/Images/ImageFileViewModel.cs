/*
 * List item for one image asset, named by the asset's Id. Its absolute path is fetched from the
 * file system each time it is read.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Contract.FileSystem;

namespace solroFen.Studio.Core.Contract.Referencing.Images;

public class ImageFileViewModel : ImageViewModel
{
    private readonly IFileSystem _fileSystem;

    public FileAsset ImageFile { get; }
    public string ImageFilePath => _fileSystem.GetAbsolutePath(ImageFile);

    public ImageFileViewModel(FileAsset imageFile, IFileSystem fileSystem)
    {
        ImageFile = imageFile;
        _fileSystem = fileSystem;
        Name = ImageFile.Id;
    }
}
