/*
 * Copies the project's image files into an "images" folder under the config root, keeping each
 * file's path relative to the project directory. For example, "<project>/img/logo.png" becomes
 * "<root>/images/img/logo.png". The actual copy is done by the export file writer, and existing
 * files are overwritten.
 */
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Export;

internal class ImageExporter
{
    private readonly IFileSystem _fileSystem;
    private readonly ILogger _logger;
    private readonly IExportFileWriter _fileWriter;

    public ImageExporter(IFileSystem fileSystem, ILogger logger, IExportFileWriter fileWriter)
    {
        _fileSystem = fileSystem;
        _logger = logger;
        _fileWriter = fileWriter;
    }

    public void CopyImageFiles(Project project, string rootDirectory)
    {
        var imageDirectory = Path.Combine(rootDirectory, "images");
        foreach (FileAsset imageAsset in project.ImageFiles)
        {
            // Despite its name, this holds the full path of the image file, and
            // destinationDirectory likewise holds a file path.
            var sourceDirectory = _fileSystem.GetAbsolutePath(imageAsset);
            var relativePath = Path.GetRelativePath(_fileSystem.GetAbsoluteProjectDirectoryPath(project), sourceDirectory);
            var destinationDirectory = Path.Combine(imageDirectory, relativePath);
            // The copy happens only when the destination path has a parent folder.
            if (Path.GetDirectoryName(destinationDirectory) is not null)
            {
                _fileWriter.CopyFile(sourceDirectory, destinationDirectory, true);
            }
        }
    }
}
