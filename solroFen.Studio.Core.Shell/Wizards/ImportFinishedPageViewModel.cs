/*
 * Turns an import result into the title, subtitle, icon key and issue list that a finished-import
 * page displays. The heading depends on the issues' severities, and each issue is wrapped in an
 * ImportIssueViewModel for the list.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using System.Collections.ObjectModel;
using System.Linq;

namespace solroFen.Studio.Core.Shell.Wizards
{
    public class ImportFinishedPageViewModel : Contract.ObservableObject
    {
        public string Title { get; }

        public string SubTitle { get; }

        public string Icon { get; }

        public ObservableCollection<ImportIssueViewModel> Issues { get; } = new();

        public ImportFinishedPageViewModel(ImportProjectResult importProjectResult)
        {
            // There are three outcomes. Any Error issue gives the failed texts and InvalidIcon.
            // Issues without an error give success with the "finished with errors" subtitle and
            // WarningIcon. No issues at all give ValidIcon.
            if (importProjectResult.Issues.Length > 0)
            {
                if (importProjectResult.Issues.Any(i => i.Severity == Entities.Issues.Severity.Error))
                {
                    Title = Resources.Translations.ImportFailed;
                    SubTitle = Resources.Translations.ImportNotFinished;
                    Icon = "InvalidIcon";
                }
                else
                {
                    Title = Resources.Translations.ImportSucceeded;
                    SubTitle = Resources.Translations.ImportFinishedWithErrors;
                    Icon = "WarningIcon";
                }
            }
            else
            {
                Title = Resources.Translations.ImportSucceeded;
                SubTitle = Resources.Translations.ImportFinishedWithoutErrors;
                Icon = "ValidIcon";
            }

            foreach (var issue in importProjectResult.Issues)
            {
                // Issues are added in the same order as the result's array, so the list shows the
                // importer's order.
                Issues.Add(new(issue));
            }
        }
    }
}
