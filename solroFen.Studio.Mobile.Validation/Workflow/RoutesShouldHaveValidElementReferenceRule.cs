/*
 * Warns when a route's endpoint names a workflow that does not contain the named item. The
 * workflow is first sought among workflows already in the validation context for the route's
 * project. Failing that, it is loaded through the repository from the project's matching .mwf file
 * and added to the context. Routes with an incomplete endpoint, or whose workflow file cannot be
 * found, pass.
 */
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using M = solroFen.Studio.Mobile.Entities;
using CoreWorkflow = solroFen.Studio.Core.Entities.Workflow.Workflow;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class RoutesShouldHaveValidElementReferenceRule : ValidationRule<Route>
    {
        private IMobileWorkflowRepository _repository;
        public RoutesShouldHaveValidElementReferenceRule(IMobileWorkflowRepository repository)
        {
            _repository = repository;
        }
        public override string Id => "MWF0005";
        public override Severity Severity => Severity.Warning;
        public override string PropertyName => "Endpoint";
        protected override async Task<ValidationResult> EvaluateAsync(Route target, ValidationContext context)
        {
            // Every endpoint part must be set before any lookup; a missing endpoint, workflow name
            // or item name ends the check as valid.
            if (target.Endpoint == null)
            {
                return ValidationResult.ValidResult;
            }
            if (target.Endpoint.WorkflowName == null)
            {
                return ValidationResult.ValidResult;
            }
            if (target.Endpoint.ItemName == null)
            {
                return ValidationResult.ValidResult;
            }
            CoreWorkflow? workflow = context.Entities.OfType<CoreWorkflow>().FirstOrDefault(w => w.Project == target.Project && w.Name == target.Endpoint.WorkflowName);
            if (workflow == null)
            {
                // The extension test ignores case and the name without extension must match
                // exactly, so a file Orders.MWF matches workflow name Orders.
                FileAsset? fileAsset = target.Project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".mwf", System.StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == target.Endpoint.WorkflowName);
                if (fileAsset == null)
                {
                    return ValidationResult.ValidResult;
                }
                workflow = await _repository.LoadWorkflowAsync(fileAsset);
                if (workflow != null)
                {
                    // Adding the loaded workflow to the context lets the lookup above find it for
                    // later evaluations that share this context.
                    context.Entities.Add(workflow);
                }
            }
            // If loading returned null, the null-conditional makes the whole expression null, so
            // the route is reported just as if the workflow lacked an item of that name.
            if (workflow?.AllItems.OfType<MobileWorkflowItem>().FirstOrDefault(v => v.Name == target.Endpoint.ItemName) == null)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.ElementNameNotFoundMessage, target.Endpoint?.ItemName, target.Name),
                    PropertyMessage = string.Format(Translations.ElementNameNotFoundPropertyMessage, target.Endpoint?.ItemName)
                };
            }
            return ValidationResult.ValidResult;
        }
    }
}
