/*
 * Checks the JSON files under a root directory for a project and returns each problem found as an
 * export issue.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract.Services
{
	public interface IJsonFilesValidator
	{
		IEnumerable<ExportIssue> ValidateJsonFilesInDirectory(Project project, string rootDirectory);
	}
}
