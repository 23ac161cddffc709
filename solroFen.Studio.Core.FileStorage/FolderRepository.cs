/*
 * Creates, renames and deletes project folders on disk and keeps the FolderAsset tree in step with
 * them. Absolute paths come from IFileSystem. CreateFolder picks a name that no existing entry in
 * the parent directory already uses, ignoring case, then creates the directory and attaches a new
 * asset to the parent. RenameFolder moves the directory first and rewrites asset Ids only once the
 * move succeeds.
 */
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.FileStorage;

internal class FolderRepository : IFolderRepository
{
    private readonly IFileSystem _fileSystem;
    private readonly INameGenerator _nameGenerator;

    public FolderRepository(IFileSystem fileSystem, INameGenerator nameGenerator)
    {
        _fileSystem = fileSystem;
        _nameGenerator = nameGenerator;
    }

    public FolderAsset CreateFolder(FolderAsset parent, string desiredName)
    {
        var parentFullPath = _fileSystem.GetAbsolutePath(parent);
        // Files count as taken names too, because GetFileSystemInfos lists both files and
        // directories.
        var folderPath = EnsureFolderPathIsUnique(parentFullPath, desiredName);
        var fullPath = Path.Combine(parentFullPath, folderPath);
        Directory.CreateDirectory(fullPath);
        var pathToFolder = _fileSystem.GetPathRelativeToProject(fullPath, parent.Project);
        // The asset name is read back from the created path's last segment rather than from
        // desiredName, so it reflects any suffix the name generator added.
        var rootDirectory = new DirectoryInfo(fullPath);
        var folderAsset = new FolderAsset(pathToFolder, rootDirectory.Name, parent.Project);
        parent.Add(folderAsset);
        return folderAsset;
    }

    private string EnsureFolderPathIsUnique(string fullPath, string desiredName)
    {
        var dirInfo = new DirectoryInfo(fullPath);
        var existingNames = dirInfo.GetFileSystemInfos().Select(i => i.Name);
        return _nameGenerator.GenerateUniqueName(desiredName, existingNames, StringComparer.OrdinalIgnoreCase, "{0}{1}");
    }

    public bool RenameFolder(FolderAsset folder, string newName)
    {
        var fullPath = _fileSystem.GetAbsolutePath(folder);
        var dirInfo = new DirectoryInfo(fullPath);
        // Parent is null only when the folder resolves to a filesystem root, which cannot be
        // renamed in place.
        if (dirInfo.Parent == null)
        {
            return false;
        }

        var newFullPath = Path.Combine(dirInfo.Parent.FullName, newName);
        var relativePath = _fileSystem.GetPathRelativeToProject(newFullPath, folder.Project);

        if (Directory.Exists(newFullPath))
        {
            return false;
        }

        // Only IOException is turned into false; other exceptions from the move propagate to the
        // caller.
        try
        {
            Directory.Move(fullPath, newFullPath);
        }
        catch (IOException)
        {
            return false;
        }


        // Each descendant under the old Id prefix gets the new prefix; for example, with folder.Id
        // "A/Old" and relativePath "A/New", "A/Old/x.png" becomes "A/New/x.png". The ToList
        // snapshot keeps the enumeration stable while Ids change.
        foreach (var item in folder.AllItems.ToList())
        {
            if (_fileSystem.IsChildOf(item.Id, folder.Id))
            {
                item.Id = relativePath + item.Id.Substring(folder.Id.Length);
            }
        }

        // The folder's own Id must change after the loop, because the loop uses the old folder.Id
        // length to cut the prefix.
        folder.Id = relativePath;
        folder.Name = newName;
        return true;
    }

    public void DeleteFolder(FolderAsset folder)
    {
        var folderPath = _fileSystem.GetAbsolutePath(folder);
        // A folder already gone from disk is a silent no-op; otherwise it is deleted recursively
        // with all contents.
        if (!Directory.Exists(folderPath))
        {
            return;
        }

        Directory.Delete(folderPath, true);
    }
}
