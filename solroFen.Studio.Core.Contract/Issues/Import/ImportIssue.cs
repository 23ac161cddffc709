using solroFen.Studio.Core.Entities.Issues;

namespace solroFen.Studio.Core.Contract.Issues.Import
{
	/// <summary>
	/// A problem met while importing a project.
	/// </summary>
	public abstract class ImportIssue(string title, Severity severity)
	{
		public string Title { get; } = title;

		public Severity Severity { get; } = severity;
	}

	/// <summary>
	/// A problem that the import went past.
	/// </summary>
	public class ImportWarning(string title) : ImportIssue(title, Severity.Warning)
	{
	}

	/// <summary>
	/// A problem that stopped the import.
	/// </summary>
	public class ImportError(string title) : ImportIssue(title, Severity.Error)
	{
	}
}
