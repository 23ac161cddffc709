/*
 * Warns when a route's endpoint names a workflow for which the route's project holds no .swf file.
 * Only the file's presence is checked: nothing is loaded and the entity cache is not used.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow
{
    internal class RouteShouldHaveValidWorkflowReferenceAnalyzer : Analyzer<Route>
    {
        public override string Id => "SWF0007";

        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(Route.Endpoint);

        protected override async Task<ValidationResult> EvaluateAsync(Route target, EntityCache context)
        {
            // Yielding first makes the method asynchronous even though every check after it is
            // synchronous.
            await Task.Yield();

            // Without an endpoint or a workflow name there is no reference to resolve, so the
            // route is valid.
            if (target.Endpoint == null) return ValidationResult.ValidResult;
            if (target.Endpoint.WorkflowName == null) return ValidationResult.ValidResult;

            // As in the other route checks, the extension test ignores case but the name without
            // extension must match exactly.
            if (target.Project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == target.Endpoint.WorkflowName) == null)
            {
                return new ValidationResult(null)
                {
                    Message = string.Format(Translations.WorkflowNameNotFoundMessage, target.Endpoint?.WorkflowName, target.Name),
                    PropertyMessage = string.Format(Translations.WorkflowNameNotFoundPropertyMessage, target.Endpoint?.WorkflowName)
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
