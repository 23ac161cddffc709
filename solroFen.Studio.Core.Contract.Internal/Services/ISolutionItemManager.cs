using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.FileSystem.CanMoveAsset;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Services;

/// <summary>
/// Creates, finds, moves, copies, renames and removes items in the solution tree.
/// </summary>
public interface ISolutionItemManager
{
    FolderAsset? CreateFolder();

    /// <summary>
    /// Returns null when the items share no ancestor.
    /// </summary>
    SolutionItem? FindCommonAncestor(IEnumerable<SolutionItem> items);

    /// <summary>
    /// Items whose identifiers are listed in idsToExclude are skipped; returns null when no folder
    /// is found.
    /// </summary>
    FolderAsset? FindNearestFolder(SolutionItem item, IEnumerable<string>? idsToExclude = null);

    /// <summary>
    /// Checks, without moving anything, whether the asset may go into the destination folder.
    /// </summary>
    CanMoveAssetResult CanMoveAsset(string assetId, FolderAsset destination);

    /// <summary>
    /// Moves the assets to the given destination folder.
    /// </summary>
    /// <param name="assetIds">The identifiers of all assets which should be moved.</param>
    /// <param name="destination">The destination folder.</param>
    /// <returns>Whether the specified assets could be moved into the given folder.</returns>
    Task<bool> MoveAsync(IEnumerable<string> assetIds, FolderAsset destination);

    /// <summary>
    /// Copies the specified assets in the given destination folder.
    /// </summary>
    /// <param name="assetIds">The identifiers of all assets which should be copied.</param>
    /// <param name="destination">The destination folder.</param>
    /// <returns>Whether the specified assets could be copied into the given folder.</returns>
    bool Copy(IEnumerable<string> assetIds, FolderAsset destination);

    /// <summary>
    /// Renames the specified solution item.
    /// </summary>
    /// <param name="item">The item which should be renamed.</param>
    /// <param name="newTitle">The new title of the item.</param>
    /// <returns>Whether the item could be renamed.</returns>
    bool Rename(SolutionItem item, string newTitle);

    /// <summary>
    /// Force remove the specified project, regardless of whether it's currently being edited.
    /// </summary>
    /// <param name="project">The project which should be removed.</param>
    void ForceRemoveProject(Project project);

    /// <summary>
    /// Returns whether the items were removed.
    /// </summary>
    Task<bool> RemoveSolutionItemsAsync(IEnumerable<SolutionItem> items);
}
