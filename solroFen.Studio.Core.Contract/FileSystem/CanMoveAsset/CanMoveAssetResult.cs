namespace solroFen.Studio.Core.Contract.FileSystem.CanMoveAsset
{
	/// <summary>
	/// Whether an asset may be moved into a folder. The results that refuse the move for a named
	/// asset are the subclasses.
	/// </summary>
	public class CanMoveAssetResult
	{
		public static CanMoveAssetResult Ok { get; } = new(true);

		public static CanMoveAssetResult SourceIdNotFound { get; } = new(false);

		protected CanMoveAssetResult(bool canMove)
		{
			CanMove = canMove;
		}

		public bool CanMove { get; }
	}

	/// <summary>
	/// The asset lies in the destination already.
	/// </summary>
	public class SourceAndDestinationEqualResult(string name) : CanMoveAssetResult(false)
	{
		public string Name { get; } = name;
	}

	/// <summary>
	/// The destination holds a file of the same name.
	/// </summary>
	public class FileAlreadyExistsResult(string name) : CanMoveAssetResult(false)
	{
		public string Name { get; } = name;
	}

	/// <summary>
	/// The destination holds a folder of the same name.
	/// </summary>
	public class FolderAlreadyExistsResult(string name) : CanMoveAssetResult(false)
	{
		public string Name { get; } = name;
	}

	/// <summary>
	/// The destination is the folder itself or lies below it.
	/// </summary>
	public class InfiniteLoopResult(string name) : CanMoveAssetResult(false)
	{
		public string Name { get; } = name;
	}
}
