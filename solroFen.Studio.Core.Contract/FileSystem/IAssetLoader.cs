using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.FileSystem
{
	/// <summary>
	/// Fills a folder with the assets found below it on disk.
	/// </summary>
	public interface IAssetLoader
	{
		void AssignAssets(FolderAsset folder);
	}
}
