using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent when an item of the solution has been renamed; a rename changes the id as well.
	/// </summary>
	public class SolutionItemRenamedMessage(SolutionItem solutionItem, string oldName, string oldId)
	{
		public SolutionItem SolutionItem { get; } = solutionItem;

		public string OldName { get; } = oldName;

		public string OldId { get; } = oldId;
	}
}
