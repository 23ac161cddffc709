/*
 * Copies image files from the image folder named in the file map into the project's folder,
 * keeping their relative subfolders and overwriting files already there. A missing folder entry,
 * or a folder that does not exist, produces a single warning and nothing is copied; otherwise an
 * empty issue list is returned.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Resources;
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Import;

internal class ImageImporter(IFileSystem fileSystem)
{
    internal ImportIssue[] ImportImages(string configLocation, FileMap fileMap, WebProject project)
    {
        var projectFolder = Path.GetDirectoryName(fileSystem.GetAbsolutePath(project));
        
        if (fileMap.ImageFolder == null)
        {
            return [new ImportWarning(Translations.MissingImageFolder)];
        }

        var imageFolder = Path.Combine(configLocation, fileMap.ImageFolder);
        if (!Directory.Exists(imageFolder))
        {
            return [new ImportWarning(string.Format(Translations.ImageFolderDoesNotExist, imageFolder))];
        }
        
        // All files are listed recursively and kept only if the name ends with one of
        // Constants.ImageFileExtensions. The comparison ignores case, so an upper-case extension
        // still matches.
        foreach (var imageFilePath in Directory.EnumerateFiles(imageFolder, "*.*", SearchOption.AllDirectories).Where(p => Constants.ImageFileExtensions.Any(e => p.EndsWith(e, StringComparison.OrdinalIgnoreCase))))
        {
           ImportImage(projectFolder, imageFolder, imageFilePath);
        }
        
        return [];
    }

    private void ImportImage(string? projectFolder, string imagesFolder, string imageFilePath)
    {
        var sourcePath = imageFilePath;
        var relativePath = Path.GetRelativePath(imagesFolder, imageFilePath);
        var destinationPath = Path.Combine(projectFolder!, relativePath);
        var destinationFolder = Path.GetDirectoryName(destinationPath);
        
        // CreateDirectory also builds any missing parent folders for nested images.
        if (!Directory.Exists(destinationFolder))
        {
            Directory.CreateDirectory(destinationFolder!);
        }

        File.Copy(sourcePath, destinationPath, true);
    }
}
