using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent when an item has been removed from the solution.
	/// </summary>
	public class SolutionItemRemovedMessage(SolutionItem solutionItem)
	{
		public SolutionItem SolutionItem { get; } = solutionItem;
	}
}
