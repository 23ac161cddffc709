/*
 * Copies every image file of a project into an "images" folder under "assets" in the export root,
 * keeping each file's path relative to the project directory. It also adds one image entry per
 * file to the shared resources object, keyed by the file's id with backslashes turned into forward
 * slashes. The folder is then packed into "images.zip" next to it and deleted, so only the archive
 * is left. When the project has no image files, nothing is created on disk.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export.Resources;

internal class ImagesExporter(IFileSystem fileSystem, IExportFileWriter fileWriter)
{
    private IFileSystem _fileSystem = fileSystem;

    private IExportFileWriter _fileWriter = fileWriter;

    internal void ExportImages(string rootDirectory, Json.Resources resources, MobileProject project)
    {
        if (!project.ImageFiles.Any())
        {
            return;
        }

        var assetsDirectory = Path.Combine(rootDirectory, "assets");

        var imagesDirectory = Path.Combine(assetsDirectory, "images");

        if (!Directory.Exists(imagesDirectory))
        {
            Directory.CreateDirectory(imagesDirectory);
        }

        foreach (var fileAsset in project.ImageFiles)
        {
            var absoluteFilePath = _fileSystem.GetAbsolutePath(fileAsset);

            var relativePath = Path.GetRelativePath(_fileSystem.GetAbsoluteProjectDirectoryPath(project), absoluteFilePath);

            var targetPath = Path.Combine(imagesDirectory, relativePath);

            // GetDirectoryName returns null only for a root path, and such a target is skipped
            // without being copied or registered.
            if (Path.GetDirectoryName(targetPath) == null)
            {
                continue;
            }

            _fileWriter.CopyFile(absoluteFilePath, targetPath, true);

            var imageResourceId = GetImageResourceId(fileAsset);

            // Indexer assignment, so a second file with the same id replaces the earlier entry
            // instead of throwing.
            resources.Images[imageResourceId] = new ResourceImage
            {
                Name = imageResourceId
            };
        }

        CreateZipFile(assetsDirectory, imagesDirectory);
    }

    private string GetImageResourceId(FileAsset imageFile)
    {
        // Example: an id of "icons\\logo.png" becomes "icons/logo.png".
        return imageFile.Id.Replace("\\", "/");
    }

    private void CreateZipFile(string rootDirectory, string imagesDirectory)
    {
        var zipPath = Path.Combine(rootDirectory, "images.zip");

        // ZipFile.CreateFromDirectory throws if the destination file already exists, so an archive
        // from an earlier export is removed first.
        if (File.Exists(zipPath))
        {
            File.Delete(zipPath);
        }

        ZipFile.CreateFromDirectory(imagesDirectory, zipPath);

        // Recursive delete of the loose copies once they are inside the archive.
        Directory.Delete(imagesDirectory, true);
    }
}
