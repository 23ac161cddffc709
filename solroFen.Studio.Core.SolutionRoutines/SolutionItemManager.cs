/*
 * Gives the solution tree's editing operations one entry point. Each method passes its arguments
 * straight to one of the five injected collaborators and returns that collaborator's result as is.
 * Creating, moving, renaming and removing go to concrete routine classes, while searching goes
 * through the finder contract. The manager holds no state beyond these references, so its calls
 * need no particular order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.FileSystem.CanMoveAsset;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.SolutionRoutines;

/// <summary>
/// Joins the routines that edit the solution tree behind one service: each call is passed to the
/// routine that does the work.
/// </summary>
public class SolutionItemManager : ISolutionItemManager
{
    private readonly CreateSolutionItemRoutine _creator;
    private readonly ISolutionItemFinder _finder;
    private readonly MoveSolutionItemRoutine _mover;
    private readonly RenameSolutionItemRoutine _renamer;
    private readonly RemoveSolutionItemRoutine _remover;

    public SolutionItemManager(CreateSolutionItemRoutine creator, ISolutionItemFinder finder,
        MoveSolutionItemRoutine mover, RenameSolutionItemRoutine renamer, RemoveSolutionItemRoutine remover)
    {
        _creator = creator;
        _finder = finder;
        _mover = mover;
        _renamer = renamer;
        _remover = remover;
    }

    /// <summary>
    /// Returns null when there is no folder to add to.
    /// </summary>
    public FolderAsset? CreateFolder() => _creator.CreateFolder();

    /// <summary>
    /// Searches are answered through the finder contract rather than a concrete routine.
    /// idsToExclude is passed on as given, including null.
    /// </summary>
    public SolutionItem? FindCommonAncestor(IEnumerable<SolutionItem> items) => _finder.FindCommonAncestor(items);

    public FolderAsset? FindNearestFolder(SolutionItem item, IEnumerable<string>? idsToExclude = null) =>
        _finder.FindNearestFolder(item, idsToExclude);

    /// <summary>
    /// CanMoveAsset, MoveAsync and Copy all go to the same mover, so a move check and the move it
    /// guards share one implementation.
    /// </summary>
    public CanMoveAssetResult CanMoveAsset(string assetId, FolderAsset destination) => _mover.CanMoveAsset(assetId, destination);

    public Task<bool> MoveAsync(IEnumerable<string> assetIds, FolderAsset destination) => _mover.MoveAsync(assetIds, destination);

    public bool Copy(IEnumerable<string> assetIds, FolderAsset destination) => _mover.Copy(assetIds, destination);

    public bool Rename(SolutionItem item, string newTitle) => _renamer.Rename(item, newTitle);

    /// <summary>
    /// Both removals go to the remover. Only RemoveSolutionItemsAsync can be awaited and reports
    /// success as a bool.
    /// </summary>
    public void ForceRemoveProject(Project project) => _remover.ForceRemoveProject(project);

    public Task<bool> RemoveSolutionItemsAsync(IEnumerable<SolutionItem> items) => _remover.RemoveSolutionItemsAsync(items);
}
