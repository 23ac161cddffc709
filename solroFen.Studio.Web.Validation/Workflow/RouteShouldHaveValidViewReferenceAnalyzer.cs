/*
 * Warns when a route's endpoint names a view that its target workflow does not contain. The
 * workflow is resolved the same way as in the tab check: from the shared cache first, then by
 * loading a matching .swf file from the route's project and caching the result. A route without an
 * endpoint, workflow name or view name is valid, and so is one whose workflow file cannot be
 * found.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow
{
    internal class RouteShouldHaveValidViewReferenceAnalyzer(IWebWorkflowRepository repository) : Analyzer<Route>
    {
        private readonly IWebWorkflowRepository _repository = repository;

        public override string Id => "SWF009";

        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(Route.Endpoint);

        protected override async Task<ValidationResult> EvaluateAsync(Route target, EntityCache context)
        {
            if (target.Endpoint == null) return ValidationResult.ValidResult;
            if (target.Endpoint.WorkflowName == null) return ValidationResult.ValidResult;
            if (target.Endpoint.ViewName == null) return ValidationResult.ValidResult;

            var workflow = context.Entities.OfType<Core.Entities.Workflow.Workflow>().FirstOrDefault(w => w.Project is WebProject && w.Name == target.Endpoint!.WorkflowName);
            if (workflow == null)
            {
                var workflowFile = target.Project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == target.Endpoint!.WorkflowName);
                // No matching file returns valid here. If a file exists but loading returns null,
                // workflow stays null and the route is flagged as a missing view.
                if (workflowFile == null) return ValidationResult.ValidResult;
                var loaded = await _repository.LoadWorkflowAsync(workflowFile);
                if (loaded != null) context.Entities.Add(loaded);
                workflow = loaded;
            }

            // Only WebView items are candidates, so an item with the right name but another type
            // still counts as missing.
            var view = workflow?.AllItems.OfType<WebView>().FirstOrDefault(v => v.Name == target.Endpoint!.ViewName);
            if (view == null)
            {
                // The endpoint is known to be non-null here, so its view name is read without a
                // null check.
                return new ValidationResult(null)
                {
                    Message = string.Format(Translations.ViewNameNotFoundMessage, target.Endpoint.ViewName, target.Name),
                    PropertyMessage = string.Format(Translations.ViewNameNotFoundPropertyMessage, target.Endpoint.ViewName)
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
