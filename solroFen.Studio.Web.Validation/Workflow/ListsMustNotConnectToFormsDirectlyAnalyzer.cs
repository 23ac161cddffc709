/*
 * Warns when an edge leading out of a list ends at a form, unless the form is shown as plain HTML.
 * A route in between is looked through once. Its display mode replaces the edge's, and its target
 * is resolved through the locator when it has an endpoint, otherwise taken from its outgoing item.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

internal class ListsMustNotConnectToFormsDirectlyAnalyzer(IValidationContextViewLocator locator) : Analyzer<WebEdge>
{
    public override string Id => "SWF0022";

    public override Severity Severity => Severity.Warning;

    /// <summary>
    /// The warning is tied to the edge as a whole, not to one of its properties.
    /// </summary>
    public override string PropertyName => string.Empty;

    readonly IValidationContextViewLocator _locator = locator;

    protected override async Task<ValidationResult> EvaluateAsync(WebEdge target, EntityCache context)
    {
        if (target.StartItem is not List list)
            return ValidationResult.ValidResult;

        var endItem = target.EndItem;
        var displayMode = target.DisplayMode;

        if (endItem is Route route)
        {
            displayMode = route.DisplayMode;
            endItem = route.Endpoint != null ? await _locator.LocateItemAsync(route.Endpoint, context, target.Project) : route.OutgoingItem;
        }

        if (endItem is Form form)
            if ((displayMode != DisplayMode.PlainHtml))
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.ListsMustNotConnectToFormsDirectlyMessage, list, form)
                };

        return ValidationResult.ValidResult;
    }
}
