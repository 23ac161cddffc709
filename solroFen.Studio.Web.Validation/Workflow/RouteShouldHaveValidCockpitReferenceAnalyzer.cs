/*
 * Warns when a route's endpoint names a cockpit that has no matching cockpit file among the
 * project's file assets. Routes without an endpoint, or with an endpoint that has no cockpit name,
 * pass unchecked.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

internal class RouteShouldHaveValidCockpitReferenceAnalyzer : Analyzer<Route>
{
    public override string Id => "SWF0006";

    public override global::solroFen.Studio.Core.Entities.Issues.Severity Severity => global::solroFen.Studio.Core.Entities.Issues.Severity.Warning;

    public override string PropertyName => nameof(Route.Endpoint);

    protected override async Task<global::solroFen.Studio.Core.Entities.Issues.ValidationResult>
        EvaluateAsync(Route target, global::solroFen.Studio.Core.Entities.EntityCache context)
    {
        await Task.Yield();
        if (target.Endpoint == null)
        {
            return ValidationResult.ValidResult;
        }
        
        if (target.Endpoint.CockpitName == null)
        {
            return ValidationResult.ValidResult;
        }
        
        // The extension test ignores letter case, but the name without extension is compared with
        // ordinary string equality, which is case-sensitive; the first matching asset is enough to
        // pass.
        var cockpit = target.Project.AllItems
            .OfType<FileAsset>()
            .Where(f => f.Name.EndsWith(".scp", StringComparison.OrdinalIgnoreCase))
            .FirstOrDefault(f => f.NameWithoutExtension == target.Endpoint.CockpitName);

        if (cockpit == null)
        {
            // Both texts name the missing cockpit, and the main message also names the route.
            return new ValidationResult
            {
                Message = string.Format(Translations.CockpitNameNotFoundMessage,
                    target.Endpoint?.CockpitName, target.Name),
                PropertyMessage = string.Format(Translations.CockpitNameNotFoundPropertyMessage, target.Endpoint?.CockpitName)
            };
        }
        
        return ValidationResult.ValidResult;
    }
}
