/*
 * Raises an error for MWF0012 on a cell whose successors, found by the workflow item locator
 * within the current entity cache, include anything other than a mobile view.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using System.Linq;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class CellsMustHaveConnectedViewAnalyzer : Analyzer<Cell>
{
    private readonly IWorkflowItemLocator _locator;

    public CellsMustHaveConnectedViewAnalyzer(IWorkflowItemLocator locator)
    {
        _locator = locator;
    }

    public override string Id => "MWF0012";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => nameof(Cell.OutgoingControlItem);

    protected override async Task<ValidationResult> EvaluateAsync(Cell target, EntityCache context)
    {
        var items = await _locator.FindSuccessorsAsync(target,
            new LocateOptions
            {
                Cache = context
            });

        // All is true for an empty sequence, so a cell with no successors passes, while one
        // non-view among several views fails.
        if (items.All(s => s is MobileView))
        {
            return ValidationResult.ValidResult;
        }

        // The result uses the identifier string Workflow and formats the cell and its grid, with
        // no property message.
        return new ValidationResult(nameof(Translations.Workflow))
        {
            Message = string.Format(
                Translations.CellNeedsConnectedViewMessage,
                    target,
                    target.Grid)
        };
    }
}
