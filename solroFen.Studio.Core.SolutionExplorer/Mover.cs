using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.SolutionExplorer
{
    /// <summary>
    /// Moves or copies dropped or pasted files and folders into the folder of the target node. The
    /// paths are absolute: those of assets of the target's project become their asset ids, any other
    /// path (another project, or outside the solution) is passed on as it is.
    /// </summary>
    public class Mover
    {
        private readonly ISolutionItemManager _solutionItemManager;
        private readonly IFileSystem _fileSystem;

        public Mover(ISolutionItemManager solutionItemManager, IFileSystem fileSystem)
        {
            _solutionItemManager = solutionItemManager;
            _fileSystem = fileSystem;
        }

        internal Task<bool> MoveAssetsAsync(IEnumerable<string> filenames, SolutionItemViewModel target) => MoveAssetsAsync(filenames, target.SolutionItem);

        internal Task<bool> CopyAssetsAsync(IEnumerable<string> filenames, SolutionItemViewModel target) => CopyAssetsAsync(filenames, target.SolutionItem);

        /// <summary>
        /// Moves only what may go into the target folder: an asset already there, a folder into
        /// itself or onto a name the folder holds is left where it is. False when nothing moved.
        /// </summary>
        public async Task<bool> MoveAssetsAsync(IEnumerable<string> filenames, SolutionItem target)
        {
            FolderAsset? destination = _solutionItemManager.FindNearestFolder(target);
            if (destination == null)
            {
                return false;
            }

            // A folder dropped on itself is its own destination; the mover's check lets that pass.
            List<string> assetIds = GetAssetIds(filenames, destination.Project)
                .Where(id => id != destination.Id && _solutionItemManager.CanMoveAsset(id, destination).CanMove)
                .ToList();

            if (assetIds.Count == 0)
            {
                return false;
            }

            return await _solutionItemManager.MoveAsync(assetIds, destination);
        }

        /// <summary>
        /// Copies into the target folder; a copy that meets a taken name gets a new one.
        /// </summary>
        public Task<bool> CopyAssetsAsync(IEnumerable<string> filenames, SolutionItem target)
        {
            FolderAsset? destination = _solutionItemManager.FindNearestFolder(target);
            if (destination == null)
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(_solutionItemManager.Copy(GetAssetIds(filenames, destination.Project).ToList(), destination));
        }

        private IEnumerable<string> GetAssetIds(IEnumerable<string> filenames, Project project)
        {
            List<Asset> assets = project.AllItems.OfType<Asset>().ToList();

            foreach (string filename in filenames)
            {
                string path = Path.GetFullPath(filename);
                Asset? asset = assets.FirstOrDefault(a => string.Equals(Path.GetFullPath(_fileSystem.GetAbsolutePath(a)), path, StringComparison.OrdinalIgnoreCase));

                yield return asset?.Id ?? path;
            }
        }
    }
}
