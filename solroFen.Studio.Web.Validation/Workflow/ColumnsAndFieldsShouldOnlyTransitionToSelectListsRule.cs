/*
 * Checks workflow edges that start at a Column or a Field, and reports each such edge unless the
 * view reached through it is a List in SelectList mode. The following item is resolved through the
 * injected IViewLocator, so the outcome depends on how that locator follows the edge. Edges
 * starting anywhere else pass at once.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// A Column or Field must only transition to a SelectList (not Detail or Edit).
/// </summary>
internal class ColumnsAndFieldsShouldOnlyTransitionToSelectListsRule : ValidationRule<WebEdge>
{
    /// <summary>
    /// Supplied through the constructor and used only to resolve the item an edge leads to.
    /// </summary>
    private readonly IViewLocator _viewLocator;

    public ColumnsAndFieldsShouldOnlyTransitionToSelectListsRule(IViewLocator viewLocator)
    {
        _viewLocator = viewLocator;
    }

    public override string Id => "SWF0048";
    public override Severity Severity => Severity.Information;
    public override string PropertyName => string.Empty;

    protected override async Task<ValidationResult> EvaluateAsync(WebEdge target, ValidationContext context)
    {
        WorkflowItem startItem = target.StartItem;
        if (startItem is not Column && startItem is not Field)
        {
            return ValidationResult.ValidResult;
        }

        List subsequentList;
        // The as-cast turns any non-List result into null, as it does a null result, so both cases
        // fall through to the report below.
        subsequentList = await _viewLocator.FindSubsequentWorkflowItemAsync(target, null) as List;

        // An edge leading to a List in any other mode, to a non-List view, or to nothing at all is
        // therefore reported.
        if (subsequentList != null && subsequentList.Mode == ListMode.SelectList)
        {
            return ValidationResult.ValidResult;
        }

        // The prefix describes where the start item sits: a column by itself and its list, a field
        // by itself, its section and its form.
        string prefix = string.Empty;
        if (startItem is Column column)
        {
            prefix = string.Format(Properties.Translations.ColumnPrefix, column, column.List);
        }
        else if (startItem is Field field)
        {
            prefix = string.Format(Properties.Translations.FieldPrefix, field, field.Section, field.Form);
        }

        return new ValidationResult("")
        {
            Message = string.Format(Properties.Translations.ColumnsAndFieldsShouldOnlyTransitionToSelectListsMessage, prefix)
        };
    }
}
