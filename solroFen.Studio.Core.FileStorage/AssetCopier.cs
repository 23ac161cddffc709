/*
 * Copies project assets in one of two ways: through the in-memory asset tree and then on disk, or,
 * through the string overloads, on disk only. Copy(Asset, …) dispatches to the model-level
 * CopyFile or CopyFolder. These pick a target name and return false if the target id already
 * exists in the destination. Otherwise they add a new FileAsset or a deep-copied FolderAsset tree
 * to the destination, then call the path-based CopyFile or CopyFolder to write the files. Both
 * levels get names from GetUniqueCopyNameIfChildAlreadyExists, which adds a translated copy suffix
 * only when the source already sits inside the destination.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.FileSystem;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage.Resources;

namespace solroFen.Studio.Core.FileStorage
{
    internal class AssetCopier : IAssetCopier
    {
        public AssetCopier(IFileSystem fileSystem, INameGenerator nameGenerator)
        {
            _fileSystem = fileSystem;
            _nameGenerator = nameGenerator;
        }

        /// <summary>
        /// Returns false for any Asset that is neither a FileAsset nor a FolderAsset, and touches
        /// neither the model nor the disk.
        /// </summary>
        public bool Copy(Asset asset, FolderAsset destination)
        {
            if (asset is FileAsset file)
            {
                return CopyFile(file, destination);
            }

            if (asset is FolderAsset folder)
            {
                return CopyFolder(folder, destination);
            }

            return false;
        }

        private bool CopyFile(FileAsset file, FolderAsset destination)
        {
            string filePath = _fileSystem.GetAbsolutePath(file);
            string destinationPath = _fileSystem.GetAbsolutePath(destination);
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);

            FileInfo sourceFile = new FileInfo(filePath);

            // Only files with the same extension count as taken, compared without their extension,
            // because the suffix goes before the extension; for example, an existing logo.jpg does
            // not block a copy of logo.png.
            List<string> takenNames = new DirectoryInfo(destinationPath).GetFiles()
                .Where(f => f.Extension == sourceFile.Extension)
                .Select(f => Path.GetFileNameWithoutExtension(f.FullName))
                .ToList();

            fileNameWithoutExtension =
                GetUniqueCopyNameIfChildAlreadyExists(filePath, destinationPath, fileNameWithoutExtension, takenNames);

            string newName = fileNameWithoutExtension + sourceFile.Extension;
            string pathNew = Path.Combine(destinationPath, newName);
            string newRelativePath = _fileSystem.GetPathRelativeToProject(pathNew, destination.Project);

            // The id check runs after naming. If a source from outside the destination has the
            // same name as an existing asset, the ids collide and the method returns false before
            // anything is added or copied.
            if (destination.Assets.Any(i => i.Id == newRelativePath))
            {
                return false;
            }

            FileAsset copy = new FileAsset(newRelativePath, newName, destination.Project);
            // The model entry is added before the disk copy. The path overload then works out the
            // name again from the same source path and directory listing.
            destination.Add(copy);

            return CopyFile(filePath, destinationPath);
        }

        private bool CopyFolder(FolderAsset folder, FolderAsset destination)
        {
            string folderPath = _fileSystem.GetAbsolutePath(folder);
            string destinationPath = _fileSystem.GetAbsolutePath(destination);
            string folderName = folder.Name;
            DirectoryInfo source = new DirectoryInfo(folderPath);

            // Renaming is needed only when the folder is a direct child of the destination (same
            // id), that is, when copying a folder next to itself. Here takenNames holds files and
            // folders with their full names, extensions included.
            if (destination.Assets.Any(i => i.Id == folder.Id))
            {
                List<string> takenNames = new DirectoryInfo(destinationPath).GetFileSystemInfos()
                    .Select(i => i.Name)
                    .ToList();

                folderName = GetUniqueCopyNameIfChildAlreadyExists(folderPath, destinationPath, folderName, takenNames);
            }

            string folderPathNew = Path.Combine(destinationPath, folderName);
            string newRelativePath = _fileSystem.GetPathRelativeToProject(folderPathNew, destination.Project);
            
            if (destination.Assets.Any(i => i.Id == newRelativePath))
            {
                return false;
            }

            // DeepCopy names the root after the source, so Name is then overwritten with the
            // possibly suffixed folderName; the ids already use the new path. Merge then joins the
            // tree into the destination by name.
            FolderAsset copy = DeepCopy(folder, newRelativePath, destination.Project);
            copy.Name = folderName;
            Merge(copy, destination);
            return CopyFolder(folderPath, destinationPath);
        }

        /// <summary>
        /// Builds a detached copy of the tree, rebuilding each id as the parent's new relative path
        /// combined with the child's name. For example, newRelativePath "dest/img2" with child
        /// "a.png" gives "dest/img2/a.png". Children that are neither files nor folders are left
        /// out.
        /// </summary>
        private FolderAsset DeepCopy(FolderAsset folder, string newRelativePath, Project project)
        {
            FolderAsset copy = new FolderAsset(newRelativePath, folder.Name, project);
            foreach (Asset child in folder.Assets)
            {
                if (child is FolderAsset childFolder)
                {
                    FolderAsset childCopy = DeepCopy(childFolder, Path.Combine(newRelativePath, childFolder.Name), project);
                    copy.Add(childCopy);
                }
                else if (child is FileAsset childFile)
                {
                    FileAsset childCopy = new FileAsset(Path.Combine(newRelativePath, childFile.Name),
                        childFile.Name, project);
                    copy.Add(childCopy);
                }
            }

            return copy;
        }

        /// <summary>
        /// Matches by Name, not Id. A name not present is added, a file replaces the child with the
        /// same name, and a folder is merged child by child into the existing folder. A folder
        /// whose name matches an existing file falls through both branches and is not added.
        /// </summary>
        private void Merge(Asset asset, FolderAsset destination)
        {
            Asset? child = destination.Assets.FirstOrDefault(i => i.Name == asset.Name);
            if (child == null)
            {
                destination.Add(asset);
                return;
            }

            // overwrite if file
            if (asset is FileAsset file)
            {
                destination.Remove(child);
                destination.Add(file);
                return;
            }
            
            // merge if folder
            if (asset is FolderAsset assetFolder && child is FolderAsset childFolder)
            {
                foreach (Asset assetToMerge in assetFolder.Assets)
                {
                    Merge(assetToMerge, childFolder);
                }
            }
        }

        /// <summary>
        /// Disk-only copy. Both assetId and destination.Id are combined with the project directory,
        /// and the model is not updated. Returns false when the source exists as neither a file nor
        /// a directory.
        /// </summary>
        public bool Copy(string assetId, FolderAsset destination)
        {
            string absoluteProjectPath = _fileSystem.GetAbsoluteProjectDirectoryPath(destination.Project);
            string sourcePath = Path.Combine(absoluteProjectPath, assetId);
            string destinationPath = Path.Combine(absoluteProjectPath, destination.Id);

            if (File.Exists(sourcePath))
            {
                return CopyFile(sourcePath, destinationPath);
            }

            if (Directory.Exists(sourcePath))
            {
                return CopyFolder(sourcePath, destinationPath);
            }

            return false;
        }

        /// <summary>
        /// Copies with overwrite enabled, so any existing file with the resulting name is replaced.
        /// Returns true whenever File.Copy does not throw.
        /// </summary>
        public bool CopyFile(string filePath, string destinationPath)
        {
            FileInfo sourceFile = new FileInfo(filePath);
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);

            List<string> takenNames = new DirectoryInfo(destinationPath).GetFiles()
                .Where(f => f.Extension == sourceFile.Extension)
                .Select(f => Path.GetFileNameWithoutExtension(f.FullName))
                .ToList();

            fileNameWithoutExtension =
                GetUniqueCopyNameIfChildAlreadyExists(filePath, destinationPath, fileNameWithoutExtension, takenNames);

            string newName = fileNameWithoutExtension + sourceFile.Extension;
            string filePathNew = Path.Combine(destinationPath, newName);

            File.Copy(filePath, filePathNew, true);

            return true;
        }

        private bool CopyFolder(string folderPath, string destinationPath)
        {
            string folderName = new DirectoryInfo(folderPath).Name;

            DirectoryInfo destination = new DirectoryInfo(destinationPath);
            // Renames only when the source folder is itself a direct subdirectory of the
            // destination, compared by full path string.
            if (destination.GetDirectories().Select(d => d.FullName).Any(p => p == folderPath))
            {
                List<string> takenNames = new DirectoryInfo(destinationPath).GetFileSystemInfos()
                    .Select(i => i.Name)
                    .ToList();

                folderName = GetUniqueCopyNameIfChildAlreadyExists(folderPath, destinationPath, folderName, takenNames);
            }

            string folderPathNew = Path.Combine(destinationPath, folderName);

            // Returns true whenever CopyDirectory does not throw.
            _fileSystem.CopyDirectory(folderPath, folderPathNew, true, true);

            return true;
        }

        /// <summary>
        /// Leaves desiredName unchanged unless path is a child of destination. Otherwise it appends
        /// " - " and the translated Copy text, then asks the name generator for a variant not in
        /// takenNames, using case-insensitive comparison and the "{0}{1}" format. For example,
        /// copying logo.png inside its own folder starts from "logo - " plus that text.
        /// </summary>
        private string GetUniqueCopyNameIfChildAlreadyExists(string path, string destination,
            string desiredName, IEnumerable<string> takenNames)
        {
            if (_fileSystem.IsChildOf(path, destination))
            {
                desiredName = $"{desiredName} - {Translations.Copy}";
                desiredName = _nameGenerator.GenerateUniqueName(desiredName, takenNames,
                    StringComparer.OrdinalIgnoreCase,
                    "{0}{1}"
                );
            }

            return desiredName;
        }

        private IFileSystem _fileSystem;
        private INameGenerator _nameGenerator;
    }
}
