/*
 * Reports a warning when a route's endpoint names a tab that the targeted tab-bar view does not
 * contain. The workflow is first looked up by name in the shared entity cache. If it is not there,
 * a matching .swf file is taken from the route's project, loaded through the repository and added
 * to the cache, so later lookups in the same cache can find it without reloading. A missing
 * endpoint part, an unresolved workflow or view, a view that is not a TabBar, or an empty tab name
 * all count as valid.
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
    internal class RouteShouldHaveValidTabReferenceAnalyzer(IWebWorkflowRepository repository) : Analyzer<Route>
    {
        private readonly IWebWorkflowRepository _repository = repository;

        public override string Id => "SWF0010";

        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(Route.Endpoint);

        protected override async Task<ValidationResult> EvaluateAsync(Route target, EntityCache context)
        {
            // Endpoint, workflow name and view name must all be present, because a route without
            // them has no tab reference to check.
            if (target.Endpoint == null) return ValidationResult.ValidResult;
            if (target.Endpoint.WorkflowName == null) return ValidationResult.ValidResult;
            if (target.Endpoint.ViewName == null) return ValidationResult.ValidResult;

            // The cache lookup matches the exact name and considers only workflows whose project
            // is a WebProject.
            var workflow = context.Entities.OfType<Core.Entities.Workflow.Workflow>().FirstOrDefault(w => w.Project is WebProject && w.Name == target.Endpoint!.WorkflowName);
            if (workflow == null)
            {
                // The extension test ignores case but the name must match exactly, so
                // "Checkout.SWF" matches workflow name "Checkout" and not "checkout".
                var workflowFile = target.Project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == target.Endpoint!.WorkflowName);
                if (workflowFile == null) return ValidationResult.ValidResult;
                var loaded = await _repository.LoadWorkflowAsync(workflowFile);
                // A null load is not cached, and workflow stays null, so the view lookup below
                // yields null and the route passes.
                if (loaded != null) context.Entities.Add(loaded);
                workflow = loaded;
            }

            var view = workflow?.AllItems.OfType<WebView>().FirstOrDefault(v => v.Name == target.Endpoint!.ViewName);
            if (view == null) return ValidationResult.ValidResult; // Let view reference analyzer handle that

            if (view is not TabBar tabBar) return ValidationResult.ValidResult;
            if (string.IsNullOrEmpty(target.Endpoint!.TabName)) return ValidationResult.ValidResult;

            // Tab names are compared with ordinal, case-sensitive string equality.
            if (!tabBar.Tabs.Any(t => t.Name == target.Endpoint!.TabName))
            {
                // The message takes the tab name and the route name, while the property message
                // takes only the tab name.
                return new ValidationResult(null)
                {
                    Message = string.Format(Translations.TabNameNotFoundMessage, target.Endpoint?.TabName, target.Name),
                    PropertyMessage = string.Format(Translations.TabNameNotFoundPropertyMessage, target.Endpoint?.TabName)
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
