using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Base of the messages about a solution.
	/// </summary>
	public class SolutionMessage(Solution solution)
	{
		public Solution Solution { get; } = solution;
	}
}
