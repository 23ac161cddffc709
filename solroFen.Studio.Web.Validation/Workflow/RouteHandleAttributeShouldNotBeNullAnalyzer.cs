/*
 * Warns when a route in Handle mode has no handle attribute, attaching the warning to the
 * HandleAttribute property; routes in any other mode pass whatever their attribute.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

internal class RouteHandleAttributeShouldNotBeNullAnalyzer : Analyzer<Route>
{
    public override string Id => "SWF0027";
    
    public override global::solroFen.Studio.Core.Entities.Issues.Severity Severity => global::solroFen.Studio.Core.Entities.Issues.Severity.Warning;

    public override string PropertyName => nameof(Route.HandleAttribute);

    protected override async Task<global::solroFen.Studio.Core.Entities.Issues.ValidationResult>
        EvaluateAsync(Route target, global::solroFen.Studio.Core.Entities.EntityCache context)
    {
        await Task.Yield();
        if (target.RouteMode != RouteMode.Handle)
        {
            return ValidationResult.ValidResult;
        }
        
        if (target.HandleAttribute == null)
        {
            // The main message names the route, while the property message is the plain resource
            // text with no arguments.
            return new ValidationResult
            {
                Message = string.Format(Translations.HandleAttributeShouldNotBeNullMessage,
                    target.Name),
                PropertyMessage = string.Format(Translations.HandleAttributeShouldNotBeNullPropertyMessage)
            };
        }

        return ValidationResult.ValidResult;
    }
}
