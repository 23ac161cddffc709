using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent when an item has been moved, possibly into another project.
	/// </summary>
	public class SolutionItemMovedMessage(SolutionItem solutionItem, string oldId, Project oldProject)
	{
		public SolutionItem SolutionItem { get; } = solutionItem;

		public string OldId { get; } = oldId;

		public Project OldProject { get; } = oldProject;
	}
}
