/*
 * Keeps a project's in-memory asset tree in step with file-system events for created, renamed and
 * deleted paths. Asset Ids are paths relative to the project directory, and FindAsset maps an
 * absolute path to the asset with that Id, using the project root when the path is the project
 * directory itself. CreateAsset attaches a new FileAsset or FolderAsset under its already-tracked
 * parent, RenameAsset rewrites the Name and the Ids of the asset and its descendants, and
 * DeleteAsset detaches an asset from its parent. Each method returns silently when a lookup fails;
 * only file creation raises a broker message, while every successful change is logged.
 */
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using System;
using System.IO;
using System.Linq;

namespace solroFen.Studio.Core.FileStorage.Observer;

public class AssetManager
{
    private readonly IFileSystem _fileSystem;
    private readonly IProjectRegistryInternal _projectRegistry;
    private readonly IMessageBroker _messageBroker;
    private readonly ILogger _logger;

    public AssetManager(
        IFileSystem fileSystem,
        IProjectRegistryInternal projectRegistry,
        IMessageBroker messageBroker,
        ILogger logger)
    {
        _fileSystem = fileSystem;
        _projectRegistry = projectRegistry;
        _messageBroker = messageBroker;
        _logger = logger;
    }
    
    public void CreateAsset(Project project, string fullPath)
    {
        // Without a project manager for the project nothing is added.
        var manager = _projectRegistry.GetProjectManagerForProject(project.Id);
        if (manager == null)
        {
            return;
        }

        // Paths whose extension matches the manager's FileExtension, compared case-insensitively,
        // are not turned into assets.
        if (Path.GetExtension(fullPath).Equals(manager.FileExtension, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }
        
        var directoryPath = Path.GetDirectoryName(fullPath);
        if (directoryPath == null)
        {
            return;
        }
        
        // The parent folder must already be tracked, so a path whose parent directory has no asset
        // is dropped.
        var folder = FindAsset(project, directoryPath);
        if (folder == null)
        {
            return;
        }
        
        var projectDirectory = _fileSystem.GetAbsoluteProjectDirectoryPath(project);
        var relativePath = Path.GetRelativePath(projectDirectory, fullPath);
        
        // The same relative Id already in the folder means the event was handled before, so it is
        // ignored.
        if (folder.Assets.Any(i => i.Id == relativePath))
        {
            return;
        }

        var exportDirectory = _fileSystem.GetAbsoluteExportDirectory(project);
        // Anything under the export directory is kept out of the tree.
        if (fullPath.StartsWith(exportDirectory))
        {
            return;
        }
        
        // The path is checked on disk at handling time; if it exists as neither a file nor a
        // directory, nothing is added.
        if (File.Exists(fullPath))
        {
            var title = Path.GetFileName(fullPath);
            var file = new FileAsset(relativePath, title, project);
            folder.Add(file);

            _messageBroker.Raise(new FileCreatedMessage(file));
            _logger.Log($"[File Observer] Added new file '{file}' to {folder}.");
        }
        else if (Directory.Exists(fullPath))
        {
            var title = new DirectoryInfo(fullPath).Name;
            var file = new FolderAsset(relativePath, title, project);
            folder.Add(file);

            _logger.Log($"[File Observer] Added new folder '{file}' to {folder}.");
        }
    }

    public void RenameAsset(Project project, string fullPath, string newFullPath)
    {
        var asset = FindAsset(project, fullPath);
        if (asset == null)
        {
            return;
        }

        // GetTitle reads the disk, so the new path must exist; an unchanged name also ends the
        // method before any Id is touched.
        var title = GetTitle(newFullPath);
        if (title == null || asset.Name == title)
        {
            return;
        }

        var projectDirectory = _fileSystem.GetAbsoluteProjectDirectoryPath(project);
        asset.Name = title;

        var oldId = asset.Id;
        // Ids of children under a renamed folder are moved to the new path as well.
        asset.Id = Path.GetRelativePath(projectDirectory, newFullPath);
        // The trailing separator keeps siblings that share the prefix, such as "Docs2" when
        // renaming "Docs", from matching.
        var oldPrefix = oldId + Path.DirectorySeparatorChar;
        // ToList collects the matches before any Id changes, so the filter sees only old Ids.
        foreach (var child in project.AllItems.OfType<Asset>()
                     .Where(i => i != asset && i.Id.StartsWith(oldPrefix, StringComparison.Ordinal)).ToList())
        {
            // Example: oldId "Docs", new Id "Notes", child "Docs\a.txt" gives "Notes" + "\a.txt" =
            // "Notes\a.txt".
            child.Id = asset.Id + child.Id.Substring(oldId.Length);
        }
        var type = asset is FileAsset ? "file" : "folder";
        _logger.Log($"[File Observer] Renamed {type} from '{oldId}' to '{asset}'.");
    }

    /// <summary>
    /// Returns the file name or the directory's last segment, or null when nothing exists at the
    /// path.
    /// </summary>
    private string? GetTitle(string? newFullPath)
    {
        if (File.Exists(newFullPath))
        {
            return Path.GetFileName(newFullPath);
        }
        else if (Directory.Exists(newFullPath))
        {
            return new DirectoryInfo(newFullPath).Name;
        }

        return null;
    }

    public void DeleteAsset(Project project, string fullPath)
    {
        // A root path has no directory, so there is no parent to remove from.
        var directory = Path.GetDirectoryName(fullPath);
        if (directory == null)
        {
            return;
        }

        var asset = FindAsset(project, fullPath);
        if (asset == null)
        {
            return;
        }

        // The parent is resolved like any asset, so a direct child of the project directory finds
        // project.Root.
        var parentFolder = FindAsset(project, directory);
        if (parentFolder == null)
        {
            return;
        }

        // Removal only happens when the asset is a direct child of the folder for its parent
        // directory.
        if (!parentFolder.Assets.Contains(asset))
        {
            return;
        }
        
        parentFolder.Remove(asset);
        var type = asset is FileAsset ? "file" : "folder";
        _logger.Log($"[File Observer] Deleted {type} '{asset}' from '{parentFolder}'.");
    }

    /// <summary>
    /// Ids are matched by exact string equality; the project directory maps to "." which no asset
    /// carries, so the root is returned only when fullPath equals the project directory string.
    /// </summary>
    private Asset? FindAsset(Project project, string fullPath)
    {
        var projectDirectory = _fileSystem.GetAbsoluteProjectDirectoryPath(project);
        var relativePath = Path.GetRelativePath(projectDirectory, fullPath);
        var result = project.AllItems.OfType<Asset>().FirstOrDefault(i => i.Id == relativePath);
        if (result == null && fullPath == projectDirectory)
        {
            result = project.Root;
        }

        return result;
    }
}
