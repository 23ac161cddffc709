/*
 * Warns when a tile's endpoint names a landing page that the tile's web project does not define.
 * Endpoints without a landing page name pass unchecked, as do tiles without a web project. The
 * lookup is a plain scan of the project's LandingPages.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using System.Linq;

namespace solroFen.Studio.Web.Validation.Cockpit
{
    
    internal class TileRouteShouldHaveValidLandingPageReferenceAnalyzer : Analyzer<Tile>
    {

        public override string Id => "SCP0007";
        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(CockpitAction.Endpoint);

        protected override async System.Threading.Tasks.Task<ValidationResult> EvaluateAsync(Tile target, EntityCache context)
        {
            // Forces asynchronous completion; everything after this line runs synchronously.
            await Task.Yield();

            if (target.Action.Endpoint is null)
                return ValidationResult.ValidResult;

            if (target.Action.Endpoint.LandingPageName is null)
                return ValidationResult.ValidResult;

            var webProject = target.WebProject;
            if (webProject is null)
                return ValidationResult.ValidResult;

            // Matching uses exact, case-sensitive name equality, and the first hit is enough, so
            // duplicate page names make no difference.
            var pages = webProject
                .LandingPages
                .FirstOrDefault(l => l.Name == target.Action.Endpoint.LandingPageName);

            if (pages is null)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Properties.Translations.LandingPageNameNotFoundMessage, target.Action.Endpoint?.LandingPageName, target.Name),
                    PropertyMessage = string.Format(Properties.Translations.LandingPageNameNotFoundPropertyMessage, target.Action.Endpoint?.LandingPageName),
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
