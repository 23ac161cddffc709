using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent when the given solution has been closed.
	/// </summary>
	public class SolutionClosedMessage(Solution solution) : SolutionMessage(solution)
	{
	}
}
