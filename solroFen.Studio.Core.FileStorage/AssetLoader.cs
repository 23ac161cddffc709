/*
 * Builds the asset tree for a folder by reading the disk. AssignAssets calls LoadAssets, which
 * turns each file into a FileAsset and each subdirectory into a FolderAsset, filling each
 * subfolder by recursing into LoadAssets. All ids are taken relative to the project, and project
 * files and the project's export directory are left out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;

namespace solroFen.Studio.Core.FileStorage
{
    internal class AssetLoader : IAssetLoader
    {
        private readonly IProjectRegistryInternal _projectRegistry;
        private readonly IFileSystem _fileSystem;

        public AssetLoader(IProjectRegistryInternal projectRegistry, IFileSystem fileSystem)
        {
            _projectRegistry = projectRegistry;
            _fileSystem = fileSystem;
        }

        public void AssignAssets(FolderAsset folder)
        {
            List<Asset> assets = LoadAssets(folder);
            folder.AddRange(assets);
        }

        /// <summary>
        /// Returns an empty list when the directory does not exist, so a folder with a missing path
        /// gets no children instead of an error. Within the result, files come before folders.
        /// </summary>
        [SuppressMessage("Minor Code Smell", "S1066:Collapsible \"if\" statements should be merged", Justification =
            "Folder is null and directory in second if could not exist. So keep it separated.")]
        private List<Asset> LoadAssets(FolderAsset folder)
        {
            List<Asset> result = new List<Asset>();
            // A file is skipped if its extension matches any registered project manager's
            // extension, ignoring case. This query is lazy, so the registry is read again on every
            // Contains call.
            IEnumerable<string> projectExtensions = _projectRegistry.GetAllProjects().Select(p => p.Manager.FileExtension);
            string folderPath = _fileSystem.GetAbsolutePath(folder);
            if (!Directory.Exists(folderPath))
            {
                return new List<Asset>(); ;
            }

            string[] fileSystemEntries = Directory.GetFiles(folderPath);
            foreach (string filePath in fileSystemEntries)
            {
                if (!projectExtensions.Contains(Path.GetExtension(filePath), StringComparer.OrdinalIgnoreCase))
                {
                    FileAsset file = new FileAsset(_fileSystem.GetPathRelativeToProject(filePath, folder.Project),
                        Path.GetFileName(filePath), folder.Project);
                    result.Add(file);
                }
            }

            string[] folders = Directory.GetDirectories(folderPath);
            foreach (string path in folders)
            {
                string folderFullPath = _fileSystem.GetPathRelativeToProject(path, folder.Project);

                // Skips the export directory and everything under it, using a string prefix test
                // on the absolute path.
                if (!path.StartsWith(_fileSystem.GetAbsoluteExportDirectory(folder.Project)))
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(path);
                    FolderAsset childFolder = new FolderAsset(folderFullPath, directoryInfo.Name, folder.Project);
                    // Each child folder is filled through recursion before it is added to result.
                    List<Asset> assets = LoadAssets(childFolder);
                    childFolder.AddRange(assets);
                    result.Add(childFolder);
                }
            }

            return result;
        }
    }
}
