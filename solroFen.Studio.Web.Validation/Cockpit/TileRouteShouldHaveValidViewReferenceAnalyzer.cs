/*
 * Warns when a tile's endpoint names a view that the referenced workflow does not contain. The
 * workflow is resolved the same way as in the tab check: from the shared EntityCache first,
 * otherwise by loading the matching .swf file through the repository and caching the result. A
 * missing endpoint, workflow name, view name or workflow file passes as valid.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using System.Linq;

namespace solroFen.Studio.Web.Validation.Cockpit
{
    
    internal class TileRouteShouldHaveValidViewReferenceAnalyzer : Analyzer<Tile>
    {
        /// <summary>
        /// Used only when the workflow is not already in the cache.
        /// </summary>
        private IWebWorkflowRepository repository;

        public TileRouteShouldHaveValidViewReferenceAnalyzer(IWebWorkflowRepository repository)
        {
            this.repository = repository;
        }
        public override string Id => "SCP0008";
        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(CockpitAction.Endpoint);

        protected override async System.Threading.Tasks.Task<ValidationResult> EvaluateAsync(Tile target, EntityCache context)
        {
            if (target.Action.Endpoint is null)
                return ValidationResult.ValidResult;

            if (target.Action.Endpoint?.WorkflowName is null)
                return ValidationResult.ValidResult;

            if (target.Action.Endpoint?.ViewName is null)
                return ValidationResult.ValidResult;

            var workflow = context.Entities
                .OfType<solroFen.Studio.Core.Entities.Workflow.Workflow>()
                .FirstOrDefault(w => w.Project is WebProject && w.Name == target.Action.Endpoint.WorkflowName);
            // Example: with no cached workflow named Orders, the file Orders.swf is loaded. If
            // that load returns null, workflow stays null, the view below becomes null and the
            // warning is raised.
            if (workflow is null)
            {
                var workflowItem = target.WebProject
                    .AllItems
                    .OfType<FileAsset>()
                    .Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase))
                    .FirstOrDefault(f => f.NameWithoutExtension == target.Action.Endpoint.WorkflowName);
                if (workflowItem is null)
                    return ValidationResult.ValidResult;

                workflow = await repository.LoadWorkflowAsync(workflowItem);
                if (workflow is not null)
                    context.Entities.Add(workflow);
            }

            var view = workflow?
                .AllItems
                .OfType<WebView>()
                .FirstOrDefault(v => v.Name == target.Action.Endpoint.ViewName);
            // Any WebView with the name counts as a match, unlike the tab check, which needs a
            // TabBar. The message uses the action's name rather than the tile's name.
            if (view is null)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Properties.Translations.ViewNameNotFoundMessage, target.Action.Endpoint?.ViewName, target.Action.Name),
                    PropertyMessage = string.Format(Properties.Translations.ViewNameNotFoundPropertyMessage, target.Action.Endpoint?.ViewName),
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
