/*
 * Warns when a route's endpoint names a workflow for which the route's project holds no .mwf file
 * asset. Only file assets in the project are consulted here; workflows already loaded into the
 * validation context are not.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using M = solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class RoutesShouldHaveValidWorkflowReferenceRule : ValidationRule<Route>
    {
        public override string Id => "MWF0004";
        public override Severity Severity => Severity.Warning;
        public override string PropertyName => "Endpoint";
        protected override async Task<ValidationResult> EvaluateAsync(Route target, ValidationContext context)
        {
            await Task.Yield();
            if (target.Endpoint == null)
            {
                return ValidationResult.ValidResult;
            }
            // A route with no endpoint or no workflow name is not reported, and the endpoint's
            // item name is not examined by this rule.
            if (target.Endpoint.WorkflowName == null)
            {
                return ValidationResult.ValidResult;
            }
            // The extension test ignores case but the name comparison is exact, so a file
            // orders.mwf does not satisfy workflow name Orders.
            if (target.Project.AllItems
                    .OfType<FileAsset>()
                    .Where(f => f.Name.EndsWith(".mwf", StringComparison.OrdinalIgnoreCase))
                    .FirstOrDefault(f => f.NameWithoutExtension == target.Endpoint.WorkflowName) == null)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.WorkflowNameNotFoundMessage, target.Endpoint?.WorkflowName, target.Name),
                    PropertyMessage = string.Format(Translations.WorkflowNameNotFoundPropertyMessage, target.Endpoint?.WorkflowName)
                };
            }
            return ValidationResult.ValidResult;
        }
    }
}
