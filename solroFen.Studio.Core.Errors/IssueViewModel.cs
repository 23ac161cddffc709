/*
 * Base row for the issues grid. Subclasses supply code, severity, project and location. The
 * description is copied from the issue once at construction, and the icon key is derived from
 * severity each time it is read.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Contract.Searching;
using System;

namespace solroFen.Studio.Core.Errors
{
    /// <summary>
    /// The view model for an <see cref="Issue"/>.
    /// </summary>
    public abstract class IssueViewModel : ISearchable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IssueViewModel"/> class.
        /// </summary>
        /// <param name="issue">The issue.</param>
        protected IssueViewModel(Issue issue)
        {
            Description = issue.Message;
        }

        public abstract string Code { get; }

        public string Description { get; }

        public abstract Severity Severity { get; }

        public string Icon => ConvertTypeToIcon(Severity);

        public abstract string Project { get; }

        public abstract string Location { get; }

        private string ConvertTypeToIcon(Severity severity)
        {
            // Error and Warning get their own icon keys; every other severity falls back to the
            // information icon.
            return severity switch
            {
                Severity.Error => "ErrorIcon",
                Severity.Warning => "WarningIcon",
                _ => "InformationIcon",
            };
        }

        public bool MatchesFilter(string filter)
        {
            // Null or empty search text matches every row. Otherwise Code or Description must
            // contain the text, ignoring case, so "warn" matches the Code "WARN01".
            if (string.IsNullOrEmpty(filter)) return true;
            return Code.Contains(filter, StringComparison.OrdinalIgnoreCase) || Description.Contains(filter, StringComparison.OrdinalIgnoreCase);
        }
    }
}
