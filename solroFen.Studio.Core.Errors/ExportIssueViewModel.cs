/*
 * Adapts an export issue to a grid row. Code and severity come from the issue, the project from
 * the name of the issue's project, and the location is always the fixed text Compiler.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Errors
{
    public partial class ExportIssueViewModel : IssueViewModel
    {
        private ExportIssue _issue;

        public ExportIssueViewModel(ExportIssue issue) : base(issue)
        {
            _issue = issue;
        }

        public override string Code => _issue.Id;

        public override Severity Severity => _issue.Severity;

        public override string Project => _issue.Project!.Name;

        public override string Location => "Compiler";
    }
}
