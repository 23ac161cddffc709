/*
 * Reports an error when a menu item's action endpoint names a cockpit that has no matching ".scp"
 * file asset in the item's project. An endpoint that is missing, or one without a cockpit name,
 * passes. The check is a synchronous search over the project's items after a single yield.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Menu
{
    internal class MenuItemRouteShouldHaveValidCockpitReferenceAnalyzer : Analyzer<MenuItem>
    {
        public override string Id => "SMN0003";

        public override Severity Severity => Severity.Error;

        public override string PropertyName => nameof(MenuItem.Endpoint);

        protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
        {
            await Task.Yield();

            if (target.Action.Endpoint is null)
            {
                return ValidationResult.ValidResult;
            }

            if (target.Action.Endpoint.CockpitName is null)
            {
                return ValidationResult.ValidResult;
            }

            // The extension test ignores case, but the name comparison is exact: "Sales.SCP"
            // matches cockpit "Sales" but not "sales".
            bool result = target.Project.AllItems.OfType<FileAsset>()
                .Where(f => f.Name.EndsWith(".scp", System.StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault(f => f.NameWithoutExtension == target.Action.Endpoint.CockpitName) != null;

            // Only a named cockpit with no such file produces the error, and the message names
            // both the cockpit and the menu item.
            if (!result)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.CockpitNameNotFoundMessage, target.Action.Endpoint?.CockpitName, target.Name),
                    PropertyMessage = string.Format(Translations.CockpitNameNotFoundPropertyMessage, target.Action.Endpoint?.CockpitName)
                };
            }
            return ValidationResult.ValidResult;
        }
    }
}
