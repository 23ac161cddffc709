/*
 * Moves and copies assets into a folder within the workspace's active solution. Before a move, any
 * editor showing the asset is closed; if a close is declined, that asset isn't moved. Moves that
 * succeed on a found asset raise a SolutionItemMovedMessage and are logged. If the asset isn't
 * found, or moving the object fails, the id-based overload of the mover or copier is called
 * instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.FileSystem.CanMoveAsset;
using solroFen.Studio.Core.Contract.Internal.FileSystem;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.SolutionRoutines;

public class MoveSolutionItemRoutine
{
    private Entities.Workspace _workspace;
    private IAssetMover _assetMover;
    private IAssetCopier _assetCopier;
    private ILogger _logger;
    private IMessageBroker _messageBroker;
    private IDocumentCloser _documentCloser;

    public MoveSolutionItemRoutine(Entities.Workspace workspace, IAssetMover assetMover, IAssetCopier assetCopier,
        ILogger logger, IMessageBroker broker, IDocumentCloser documentCloser)
    {
        _workspace = workspace;
        _assetMover = assetMover;
        _assetCopier = assetCopier;
        _logger = logger;
        _messageBroker = broker;
        _documentCloser = documentCloser;
    }

    public CanMoveAssetResult CanMoveAsset(string assetId, FolderAsset destination) =>
        _assetMover.CanMove(assetId, destination);

    /// <summary>
    /// Moves the assets one at a time, in order, and keeps going after a failure. The result is
    /// true only if every move succeeded; for example, [true, false, true] gives false.
    /// </summary>
    public async Task<bool> MoveAsync(IEnumerable<string> assetIds, FolderAsset destination)
    {
        var success = true;

        foreach (var assetId in assetIds)
        {
            success &= await MoveAsync(assetId, destination);
        }

        return success;
    }

    private async Task<bool> MoveAsync(string assetId, FolderAsset destination)
    {
        Asset? asset = FindAsset(assetId);

        if (asset is not null)
        {
            // Close all editors
            foreach (Editor editor in _workspace.Editors.Where(e => e.File == asset).ToList())
            {
                if (await _documentCloser.CloseDocumentAsync(editor) == false)
                {
                    // A declined close aborts this asset's move. Editors closed earlier in the
                    // loop stay closed.
                    return false;
                }
            }

            // The id and project are captured before the move, so the message reports where the
            // asset came from.
            var oldAssetId = asset.Id;
            var oldProject = asset.Project;

            if (_assetMover.Move(asset, destination))
            {
                var assetType = asset is FileAsset ? "file" : (asset is FolderAsset ? "folder" : "asset");
                _messageBroker.Raise(new SolutionItemMovedMessage(asset, oldAssetId, oldProject));
                _logger.Log($"Moved {assetType} '{oldAssetId}' to destination '{destination}'.");
                return true;
            }
        }

        // Reached when the asset isn't in the active solution or when moving the object returned
        // false. The mover's result is returned unchanged.
        return _assetMover.Move(assetId, destination);
    }

    /// <summary>
    /// For each id, copies the asset object when it is found; otherwise it calls the copier with
    /// the id. The method returns true whatever the individual copies returned.
    /// </summary>
    public bool Copy(IEnumerable<string> assetIds, FolderAsset destination)
    {
        foreach (var id in assetIds)
        {
            var asset = FindAsset(id);
            if (asset is not null && _assetCopier.Copy(asset, destination))
            {
                var assetType = asset is FileAsset ? "file" : (asset is FolderAsset ? "folder" : "asset");
                _logger.Log($"Copied {assetType} '{asset}' to destination '{destination}'.");
            }
            else
            {
                _assetCopier.Copy(id, destination);
            }
        }

        return true;
    }

    /// <summary>
    /// Searches all items of the active solution for an Asset with this exact id. It returns null
    /// when no solution is active or nothing matches.
    /// </summary>
    private Asset? FindAsset(string assetId)
    {
        if (_workspace.ActiveSolution is null)
        {
            return null;
        }

        return _workspace.ActiveSolution.AllItems.OfType<Asset>()
            .FirstOrDefault(i => i.Id == assetId);
    }
}
