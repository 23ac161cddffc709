using solroFen.Studio.Core.Contract.FileSystem.CanMoveAsset;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.FileSystem
{
	/// <summary>
	/// Moves assets into other folders, in the asset tree and on disk.
	/// </summary>
	public interface IAssetMover
	{
		/// <summary>
		/// Checks, without moving anything, whether the asset may go into the destination.
		/// </summary>
		CanMoveAssetResult CanMove(string assetId, FolderAsset destination);

		bool Move(Asset asset, FolderAsset destination);

		bool Move(string assetId, FolderAsset destination);
	}
}
