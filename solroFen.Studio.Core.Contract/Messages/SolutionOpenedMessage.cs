using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent when the given solution has been opened.
	/// </summary>
	public class SolutionOpenedMessage(Solution solution) : SolutionMessage(solution)
	{
	}
}
