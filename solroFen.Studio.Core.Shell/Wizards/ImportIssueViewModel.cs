/*
 * Adapts an import issue for display in a list: the issue's title becomes Message, and its
 * severity selects an icon resource key.
 */
namespace solroFen.Studio.Core.Shell.Wizards
{
    public class ImportIssueViewModel : Contract.ObservableObject
    {
        public string Icon { get; }
        public string Message { get; }

        public ImportIssueViewModel(Contract.Issues.Import.ImportIssue issue)
        {
            Message = issue.Title;
            Icon = GetIcon(issue.Severity);
        }

        private string GetIcon(Entities.Issues.Severity severity)
        {
            // Every severity other than Warning or Information, including Error, falls to
            // ErrorIcon.
            return severity switch
            {
                Entities.Issues.Severity.Warning => "WarningIcon",
                Entities.Issues.Severity.Information => "InformationIcon",
                _ => "ErrorIcon",
            };
        }
    }
}
