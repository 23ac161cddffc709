/*
 * Moves project assets and checks beforehand whether a move is allowed. CanMove looks at the disk
 * and returns a CanMoveAssetResult for the first obstacle it finds. Move(Asset, …) first updates
 * the in-memory tree: it detaches the asset, merges it by name and rewrites its ids. It then moves
 * the files on disk, while Move(string, …) works on the disk only. Folder moves on disk are a copy
 * followed by a recursive delete of the source.
 */
using System;
using System.IO;
using System.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.FileSystem.CanMoveAsset;

namespace solroFen.Studio.Core.FileStorage
{
    internal class AssetMover : IAssetMover
    {
        private readonly IFileSystem _fileSystem;

        public AssetMover(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// The assetId is resolved against the project directory, and the destination through its
        /// absolute path. A path that is neither an existing file nor a directory yields
        /// SourceIdNotFound.
        /// </summary>
        public CanMoveAssetResult CanMove(string assetId, FolderAsset destination)
        {
            string absoluteProjectPath = _fileSystem.GetAbsoluteProjectDirectoryPath(destination.Project);
            string sourcePath = Path.Combine(absoluteProjectPath, assetId);
            string destinationPath = _fileSystem.GetAbsolutePath(destination);

            if (File.Exists(sourcePath))
            {
                return CanMoveFile(sourcePath, destinationPath);
            }

            if (Directory.Exists(sourcePath))
            {
                return CanMoveFolder(sourcePath, destinationPath);
            }

            return CanMoveAssetResult.SourceIdNotFound;
        }

        private CanMoveAssetResult CanMoveFile(string filePath, string destinationPath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            string fileName = fileInfo.Name;
            string pathCombined = Path.Combine(destinationPath, fileName);

            // Runs before the existence check, since moving a file into its own folder would
            // otherwise be reported as FileAlreadyExists. For example, /p/img/a.png moved to
            // /p/img combines back to the same path.
            if (filePath == pathCombined)
            {
                return new SourceAndDestinationEqualResult(fileName);
            }

            if (File.Exists(pathCombined))
            {
                return new FileAlreadyExistsResult(fileName);
            }

            return CanMoveAssetResult.Ok;
        }

        private CanMoveAssetResult CanMoveFolder(string folderPath, string destinationPath)
        {
            DirectoryInfo folder = new DirectoryInfo(folderPath);
            string folderName = folder.Name;
            string pathCombined = Path.Combine(destinationPath, folderName);

            if (folderPath == pathCombined)
            {
                return new SourceAndDestinationEqualResult(folderName);
            }

            // Checks run in this order: first the equality check (the destination is the current
            // parent), then this loop check, which rejects the folder itself or any descendant as
            // the destination, then the name clash.
            if (destinationPath == folderPath || _fileSystem.IsChildOf(destinationPath, folderPath))
            {
                return new InfiniteLoopResult(folderName);
            }

            if (Directory.Exists(pathCombined))
            {
                return new FolderAlreadyExistsResult(folderName);
            }

            return CanMoveAssetResult.Ok;
        }

        public bool Move(Asset asset, FolderAsset destination)
        {
            // Returns false when an asset with the same Id is already a direct child of the
            // destination.
            if (destination.Assets.Any(i => i.Id == asset.Id))
            {
                return false;
            }

            // A folder cannot be moved into itself or into one of its descendants, compared by
            // absolute path.
            if (asset is FolderAsset movedFolder
                && (destination == movedFolder || _fileSystem.IsChildOf(_fileSystem.GetAbsolutePath(destination), _fileSystem.GetAbsolutePath(movedFolder))))
            {
                return false;
            }

            // The asset is detached from its old parent and merged into the destination before its
            // ids are rewritten and before the disk is touched.
            asset.Parent?.Remove(asset);
            Merge(asset, destination);

            if (asset is FileAsset file)
            {
                return MoveFile(file, destination);
            }

            if (asset is FolderAsset folder)
            {
                return MoveFolder(folder, destination);
            }

            return false;
        }

        /// <summary>
        /// Matches by Name. A new name is added, a file replaces the child with the same name, and
        /// a folder merges its children into the existing folder. A folder whose name matches a
        /// file is not added.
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

        private bool MoveFile(FileAsset file, FolderAsset destination)
        {
            string filePath = _fileSystem.GetAbsolutePath(file);
            string destinationPath = _fileSystem.GetAbsolutePath(destination);
            string path = Path.Combine(destinationPath, file.Name);
            // The new Id is the destination path plus the unchanged file name, made relative to
            // the project; filePath was read before this assignment.
            file.Id = _fileSystem.GetPathRelativeToProject(path, destination.Project);
            return MoveFile(filePath, destinationPath);
        }

        private bool MoveFolder(FolderAsset folder, FolderAsset destination)
        {
            string folderPath = _fileSystem.GetAbsolutePath(folder);
            string destinationPath = _fileSystem.GetAbsolutePath(destination);
            string path = Path.Combine(destinationPath, folder.Name);
            string newRelativePath = _fileSystem.GetPathRelativeToProject(path, destination.Project);
            // Each descendant's id is rewritten by replacing the old folder id prefix with the new
            // path. ToList takes a snapshot before ids change.
            foreach (ProjectItem item in folder.AllItems.ToList())
            {
                // For example, moving folder "a/b" into "c" gives newRelativePath "c/b", so item
                // "a/b/x.png" becomes "c/b" + "/x.png" = "c/b/x.png". Items for which IsChildOf is
                // false keep their ids.
                if (_fileSystem.IsChildOf(item.Id, folder.Id))
                {
                    item.Id = newRelativePath + item.Id.Substring(folder.Id.Length);
                }
            }

            folder.Id = newRelativePath;
            return MoveFolder(folderPath, destinationPath);
        }


        /// <summary>
        /// Disk-only move with no model update; returns false when the source is neither a file nor
        /// a directory.
        /// </summary>
        public bool Move(string assetId, FolderAsset destination)
        {
            string absoluteProjectPath = _fileSystem.GetAbsoluteProjectDirectoryPath(destination.Project);
            string sourcePath = Path.Combine(absoluteProjectPath, assetId);
            string destinationPath = _fileSystem.GetAbsolutePath(destination);

            if (File.Exists(sourcePath))
            {
                return MoveFile(sourcePath, destinationPath);
            }

            if (Directory.Exists(sourcePath))
            {
                return MoveFolder(sourcePath, destinationPath);
            }

            return false;
        }

        private bool MoveFile(string filePath, string destinationPath)
        {
            string newPath = Path.Combine(destinationPath, Path.GetFileName(filePath));
            // Overwrite is enabled, so an existing file with the same name in the destination is
            // replaced. CanMove reports that case beforehand as FileAlreadyExists.
            File.Move(filePath, newPath, true);
            return true;
        }

        private bool MoveFolder(string folderPath, string destinationPath)
        {
            // Applies the same self-or-descendant check as CanMoveFolder, since this overload can
            // be reached without calling CanMove.
            if (destinationPath == folderPath || _fileSystem.IsChildOf(destinationPath, folderPath))
            {
                return false;
            }

            DirectoryInfo folder = new DirectoryInfo(folderPath);
            if (!folder.Exists)
            {
                return false;
            }

            string pathNew = Path.Combine(destinationPath, folder.Name);
            // The move is a copy followed by a delete. The source tree is deleted only after
            // CopyDirectory returns, so if copying throws, the source stays in place.
            _fileSystem.CopyDirectory(folderPath, pathNew, true, true);
            folder.Delete(true);

            return true;
        }
    }
}
