/*
 * Requires a mobile project to have a start route that the entity cache reports as deeply linked;
 * if it does not, error MWF0005 is raised with fixed, unformatted messages.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Project;

internal class ProjectNeedsStartRouteAnalyzer : Analyzer<MobileProject>
{
    public override string Id => "MWF0005";
    public override Severity Severity => Severity.Error;

    public override string PropertyName => nameof(MobileProject.StartRoute);
    protected override async Task<ValidationResult> EvaluateAsync(MobileProject target, EntityCache context)
    {
        await Task.Yield();

        // Null is tested first so IsLinkedDeep never gets a null route; a route that is set but
        // not linked fails just like a missing one.
        if(target.StartRoute != null && context.IsLinkedDeep(target.StartRoute))
        {
            return ValidationResult.ValidResult;
        }

        return new ValidationResult(Id)
        {
            Message = Translations.ProjectHasNoStartRouteMessage,
            PropertyMessage = Translations.ProjectHasNoStartRoutePropertyMessage
        };
    }
}
