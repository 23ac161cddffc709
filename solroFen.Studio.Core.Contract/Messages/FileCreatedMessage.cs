using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent when a file has appeared in a project.
	/// </summary>
	public class FileCreatedMessage(FileAsset file)
	{
		public FileAsset File { get; } = file;
	}
}
