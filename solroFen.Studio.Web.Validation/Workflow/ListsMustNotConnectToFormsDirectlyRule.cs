/*
 * Warns when a workflow edge leads from a list straight to a form, unless the display mode is
 * per-cell with dialogs. An edge ending in a route is followed one step further. The route's
 * display mode then replaces the edge's, and the end item becomes the item the locator finds for
 * the route's endpoint, or else the route's outgoing item.
 */
namespace solroFen.Studio.Web.Validation.Workflow;

using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using Web.Contract;
using Web.Entities;
using Properties;

internal class ListsMustNotConnectToFormsDirectlyRule : ValidationRule<WebEdge>
{
    private readonly IValidationContextViewLocator _locator;

    public ListsMustNotConnectToFormsDirectlyRule(IValidationContextViewLocator locator)
    {
        _locator = locator;
    }

    public override string Id => "SWF0025";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => string.Empty;

    protected override async Task<ValidationResult> EvaluateAsync(WebEdge target, ValidationContext context)
    {
        var startItem = target.StartItem;
        // Edges that start anywhere other than a list pass without further work.
        if (startItem is not List list)
        {
            return ValidationResult.ValidResult;
        }
        var endItem = target.EndItem;
        var displayMode = target.DisplayMode;
        if (endItem is Route route)
        {
            displayMode = route.DisplayMode;
            if (route.Endpoint is not null)
            {
                endItem = await _locator.LocateItemAsync(route.Endpoint, new EntityCache(context.Entities), target.Project);
            }
            else
            {
                endItem = route.OutgoingItem;
            }
        }
        // Any resolved end item that is not a form passes, null included.
        if (endItem is Form form && displayMode != DisplayMode.DisplayPerCellWithDialogs)
        {
            return new ValidationResult(string.Empty)
            {
                Message = string.Format(Translations.ListsMustNotConnectToFormsDirectlyMessage, list, form)
            };
        }
        return ValidationResult.ValidResult;
    }
}
