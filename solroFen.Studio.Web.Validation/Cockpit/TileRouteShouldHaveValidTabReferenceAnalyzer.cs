/*
 * Warns when a tile's endpoint points at a tab bar view in a workflow but names a tab that the bar
 * lacks. The workflow is taken from the shared EntityCache if a web-project workflow with that
 * name is already there. Otherwise its .swf file is found among the tile's web project items,
 * loaded through the injected repository and added to the cache, so later lookups against the same
 * context reuse it. A missing endpoint, workflow or view name, workflow file, view, tab bar or tab
 * name all end as valid; only an unmatched tab name is reported.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using System.Linq;

namespace solroFen.Studio.Web.Validation.Cockpit
{
    
    internal class TileRouteShouldHaveValidTabReferenceAnalyzer : Analyzer<Tile>
    {
        /// <summary>
        /// Loads workflow files that are not yet present in the cache.
        /// </summary>
        private IWebWorkflowRepository repository;

        public TileRouteShouldHaveValidTabReferenceAnalyzer(IWebWorkflowRepository repository)
        {
            this.repository = repository;
        }
        public override string Id => "SCP0009";
        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(CockpitAction.Endpoint);

        protected override async System.Threading.Tasks.Task<ValidationResult> EvaluateAsync(Tile target, EntityCache context)
        {
            if (target.Action.Endpoint is null)
                return ValidationResult.ValidResult;

            if (target.Action.Endpoint.WorkflowName is null)
                return ValidationResult.ValidResult;

            if (target.Action.Endpoint.ViewName is null)
                return ValidationResult.ValidResult;

            // Only workflows whose project is a WebProject count, so a workflow with the same name
            // from another project type is ignored.
            var workflow = context.Entities
                .OfType<solroFen.Studio.Core.Entities.Workflow.Workflow>()
                .FirstOrDefault(w => w.Project is WebProject && w.Name == target.Action.Endpoint.WorkflowName);
            if (workflow is null)
            {
                var workflowItem = target.WebProject
                    .AllItems
                    .OfType<FileAsset>()
                    .Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase))
                    .FirstOrDefault(f => f.NameWithoutExtension == target.Action.Endpoint.WorkflowName);
                // With no workflow file of that name there is nothing to check, so the result is
                // valid rather than a warning.
                if (workflowItem is null)
                    return ValidationResult.ValidResult;

                workflow = await repository.LoadWorkflowAsync(workflowItem);
                // Adding the loaded workflow changes the shared context; a null result is not
                // cached, so a later evaluation tries to load it again.
                if (workflow is not null)
                    context.Entities.Add(workflow);
            }

            var view = workflow?
                .AllItems
                .OfType<WebView>()
                .FirstOrDefault(v => v.Name == target.Action.Endpoint.ViewName);
            if (view is null)
                return ValidationResult.ValidResult;

            // Views other than tab bars have no tabs, so the tab name is not checked against them.
            if (view is not TabBar tabBar)
                return ValidationResult.ValidResult;

            if (string.IsNullOrEmpty(target.Action.Endpoint.TabName))
                return ValidationResult.ValidResult;

            var tab = tabBar.Tabs.FirstOrDefault(t => t.Name == target.Action.Endpoint.TabName);
            if (tab is null)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Properties.Translations.TabNameNotFoundMessage, target.Action.Endpoint?.TabName, target.Name),
                    PropertyMessage = string.Format(Properties.Translations.TabNameNotFoundPropertyMessage, target.Action.Endpoint?.TabName),
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
