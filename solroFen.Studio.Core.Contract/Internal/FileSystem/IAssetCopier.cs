/*
 * Copies an asset, given by id or instance, into a folder, or one file by path, reporting success.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.FileSystem
{
	public interface IAssetCopier
	{
		bool Copy(string assetId, FolderAsset destination);
		bool Copy(Asset asset, FolderAsset destination);
		bool CopyFile(string filePath, string destinationPath);
	}
}
