using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Core.Contract.Issues.Import
{
	/// <summary>
	/// The imported project, null when the import failed, and the issues met on the way.
	/// </summary>
	public class ImportProjectResult
	{
		public ImportProjectResult(Project project, params ImportIssue[] issues)
		{
			Project = project;
			Issues = issues;
		}

		public ImportProjectResult(params ImportIssue[] issues)
		{
			Issues = issues;
		}

		public ImportProjectResult(IEnumerable<ImportIssue> issues) : this(issues.ToArray())
		{
		}

		public Project? Project { get; }

		public ImportIssue[] Issues { get; }
	}
}
