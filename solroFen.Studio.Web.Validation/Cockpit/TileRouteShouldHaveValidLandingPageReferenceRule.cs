/*
 * Checks that a tile whose action endpoint names a landing page points to a landing page of the
 * tile's web project with exactly that name, and reports an error with both names otherwise. Tiles
 * without an endpoint, without a landing page name or without a web project pass.
 */
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class TileRouteShouldHaveValidLandingPageReferenceRule : ValidationRule<Tile>
{
    public override string Id => "SCP0007";
    public override Severity Severity => Severity.Error;
    public override string PropertyName => "Endpoint";

    protected override async Task<ValidationResult> EvaluateAsync(Tile target, ValidationContext context)
    {
        await Task.Yield();
        if (target.Action.Endpoint == null)
        {
            return ValidationResult.ValidResult;
        }

        if (target.Action.Endpoint.LandingPageName == null)
        {
            return ValidationResult.ValidResult;
        }

        var webProject = target.WebProject;
        // A tile that is not attached to a web project has no landing pages to compare against, so
        // it passes instead of being reported.
        if (webProject == null)
        {
            return ValidationResult.ValidResult;
        }
        
        // Names must match exactly, including letter case, so "Home" does not satisfy "home".
        if (webProject.LandingPages.FirstOrDefault(l => l.Name == target.Action.Endpoint.LandingPageName) == null)
        {
            return new ValidationResult()
            {
                Message = string.Format(Translations.LandingPageNameNotFoundMessage,
                        target.Action.Endpoint?.LandingPageName, target.Name),
                PropertyMessage = string.Format(Translations.LandingPageNameNotFoundPropertyMessage,
                    target.Action.Endpoint?.LandingPageName)
            };
        }

        return ValidationResult.ValidResult;
    }
}
