using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Warns when a workflow edge that starts at a column or a field leads to anything other than a
/// list in select mode.
/// </summary>
class ColumnsAndFieldsShouldOnlyTransitionToSelectListsAnalyzer : Analyzer<WebEdge>
{
    /// <summary>
    /// Resolves which workflow item an edge leads to, since the edge's direct end may not be the
    /// effective destination.
    /// </summary>
    private readonly IViewLocator _viewLocator;

    public ColumnsAndFieldsShouldOnlyTransitionToSelectListsAnalyzer(IViewLocator viewLocator)
    {
        _viewLocator = viewLocator;
    }

    /// <summary>
    /// Unique analyzer id.
    /// </summary>
    public override string Id => "SWF0042";

    /// <summary>
    /// Severity of the analyzer.
    /// </summary>
    public override Severity Severity => Severity.Warning;

    /// <summary>
    /// Property name of the analyzed property.
    /// </summary>
    public override string PropertyName => string.Empty;

    /// <summary>
    /// Analyzes the target edge to determine if a column or field transitions to a select list.
    /// </summary>
    /// <param name="target">Edge that is to be analyzed.</param>
    /// <param name="context"></param>
    /// <returns>Analysis of target class.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(WebEdge target, EntityCache context)
    {
        // Edges that start at any other kind of item are outside this rule.
        if (target.StartItem is not (Column or Field))
        {
            return ValidationResult.ValidResult;
        }

        // If no destination is found, the pattern below fails and the edge is flagged.
        var end = await _viewLocator.FindSubsequentWorkflowItemAsync(target);
        // A list is accepted only in select mode; a list in any other mode is flagged.
        if (end is List { Mode: ListMode.Select })
        {
            return ValidationResult.ValidResult;
        }

        // Describes where the edge starts. A column is named together with its list, and a field
        // with its section and form.
        var ownerText = string.Empty;
        if (target.StartItem is Column column)
        {
            ownerText = string.Format(Translations.ColumnPrefix, column, column.List);
        }
        else if (target.StartItem is Field field)
        {
            ownerText = string.Format(Translations.FieldPrefix, field, field.Section, field.Form);
        }

        // No property message is set because the analyzer targets the edge as a whole, which is
        // why the property name is empty.
        return new ValidationResult(string.Empty) {
            Message = string.Format(Translations.ColumnsAndFieldsShouldOnlyTransitionToSelectListsMessage, ownerText)
        };
    }
}
