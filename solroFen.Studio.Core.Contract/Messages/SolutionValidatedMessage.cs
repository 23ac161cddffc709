using solroFen.Studio.Core.Entities.Issues;
using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent when a validation has finished, with the issues it found.
	/// </summary>
	public class SolutionValidatedMessage(IEnumerable<ValidationIssue> issues)
	{
		public IEnumerable<ValidationIssue> Issues { get; } = issues;
	}
}
