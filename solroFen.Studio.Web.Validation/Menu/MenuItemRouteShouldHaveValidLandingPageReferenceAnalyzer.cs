/*
 * Reports an error when a menu item's action endpoint names a landing page that the item's web
 * project does not define. A missing endpoint, a missing landing page name, or a project that is
 * not a WebProject all pass. The lookup is an exact name match over the project's LandingPages.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Menu
{
    internal class MenuItemRouteShouldHaveValidLandingPageReferenceAnalyzer : Analyzer<MenuItem>
    {
        public override string Id => "SMN0005";

        public override Severity Severity => Severity.Error;

        public override string PropertyName => nameof(MenuItem.Endpoint);

        protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
        {
            await Task.Yield();

            if (target.Action.Endpoint is null)
            {
                return ValidationResult.ValidResult;
            }

            if (target.Action.Endpoint.LandingPageName is null)
            {
                return ValidationResult.ValidResult;
            }

            // Landing pages are only available on a WebProject, so items in other project kinds
            // are not checked.
            if (target.Project is not WebProject webProject)
            {
                return ValidationResult.ValidResult;
            }

            // Names are compared with ==, so the match is case-sensitive and exact.
            bool result = webProject.LandingPages.FirstOrDefault(l => l.Name == target.Action.Endpoint.LandingPageName) != null;

            if (!result)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.LandingPageNameNotFoundMessage, target.Action.Endpoint?.LandingPageName, target.Name),
                    PropertyMessage = string.Format(Translations.LandingPageNameNotFoundPropertyMessage, target.Action.Endpoint?.LandingPageName)
                };
            }
            return ValidationResult.ValidResult;
        }
    }
}
