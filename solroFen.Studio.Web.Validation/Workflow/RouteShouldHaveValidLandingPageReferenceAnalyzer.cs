/*
 * Warns when a route's endpoint names a landing page that the web project does not define. Routes
 * without an endpoint or landing page name pass. So do routes whose project is not a WebProject,
 * because the lookup reads the WebProject's LandingPages.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

internal class RouteShouldHaveValidLandingPageReferenceAnalyzer : Analyzer<Route>
{
    public override string Id => "SWF0008";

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
        
        if (target.Endpoint.LandingPageName == null)
        {
            return ValidationResult.ValidResult;
        }

        if (target.Project is not WebProject webProject)
        {
            return ValidationResult.ValidResult;
        }
        
        // Names must match with case-sensitive string equality, and the first page of that name is
        // enough; a name that differs only in letter case is reported as not found.
        var landingPage = webProject.LandingPages.FirstOrDefault(l => l.Name == target.Endpoint.LandingPageName);

        if (landingPage == null)
        {
            // The main message names the missing page and the route, while the property message
            // names only the page.
            return new ValidationResult
            {
                Message = string.Format(Translations.LandingPageNameNotFoundMessage,
                    target.Endpoint?.LandingPageName, target.Name),
                PropertyMessage = string.Format(Translations.LandingPageNameNotFoundPropertyMessage, target.Endpoint?.LandingPageName)
            };
        }

        
        return ValidationResult.ValidResult;
    }
}
