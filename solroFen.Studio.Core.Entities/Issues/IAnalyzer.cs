using System.Threading.Tasks;
using System;

namespace solroFen.Studio.Core.Entities.Issues
{
    /// <summary>
    /// Represents the severity level of a validation issue.
    /// </summary>
    public enum Severity
    {
        /// <summary>
        /// Declaration order fixes the underlying values, so Error is 0 and None is 3; reordering
        /// changes stored or compared severities.
        /// </summary>
        Error,
        Warning,
        Suggestion,
        None,

        // Other names the analyzers use for the levels above.
        Critical = Error,
        HighestPriority = Error,
        TemporaryError = Error,
        HighPriority = Warning,
        Common = Warning,
        Information = Suggestion,
        Info = Information,
        Obsolete = Information,
        Hint = Suggestion,
        LowestPriority = Suggestion
    }

    /// <summary>
    /// An analyzer inspects one item against the whole solution cache and reports a
    /// ValidationResult, offering either an interactive Action or an automatic Fix.
    /// </summary>
    public interface IAnalyzer
    {
        /// <summary>
        /// Gets a unique identifier for the analyzer.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the severity level of the analyzer.
        /// </summary>
        Severity Severity { get; }

        /// <summary>
        /// Name to display in ui - will most likely be the column
        /// And issues will be split up under the heading of the column
        /// </summary>
        string PropertyName { get; }

        /// <summary>
        /// Evaluates the entity/entities for issues.
        /// </summary>
        /// <param name="entity">The entity to evaluate.</param>
        /// <param name="context">The entitycache object contains all entities in the solution.</param>
        Task<ValidationResult> EvaluateAsync(IEntity entity, EntityCache context);

        /// <summary>
        /// Executes the action related to the analyzer.
        /// For example an analyzer is triggered when the name is missing for a model, but the action
        /// is to allow users to specify the name. The fix will most likely make sense - but if 
        /// there is a case where a value will need to be prompted for, then action is used e.g. could even
        /// open a dialog.
        /// </summary>
        Action<IEntity>? Action { get; }

        /// <summary>
        /// Applies recommended fixes for the issue.
        /// </summary>
        Action<IEntity>? Fix { get; }
    }
}
