using solroFen.Studio.Core.Entities.Issues;
using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent when an export has finished, with the issues it found.
	/// </summary>
	public class SolutionExportedMessage(IEnumerable<ExportIssue> issues)
	{
		public IEnumerable<ExportIssue> Issues { get; } = issues;
	}
}
