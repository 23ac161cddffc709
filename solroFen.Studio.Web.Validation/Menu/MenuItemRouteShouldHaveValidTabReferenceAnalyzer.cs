/*
 * Reports an error when a menu item routes to a tab name that the target TabBar view does not
 * contain. The workflow is first looked up among the entities in the shared context. If it is not
 * there, the workflow is loaded through the repository from a ".swf" file asset in the item's
 * project and added to the context for later lookups. The view is then found by name, and only
 * TabBar views with a non-empty tab name are checked. Any reference that cannot be resolved along
 * the way passes.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Menu
{
    internal class MenuItemRouteShouldHaveValidTabReferenceAnalyzer : Analyzer<MenuItem>
    {
        /// <summary>
        /// Used only when the workflow is not already present in the context.
        /// </summary>
        private readonly IWebWorkflowRepository _repository;

        public MenuItemRouteShouldHaveValidTabReferenceAnalyzer(IWebWorkflowRepository repository)
        {
            _repository = repository;
        }

        public override string Id => "SMN0007";

        public override Severity Severity => Severity.Error;

        public override string PropertyName => nameof(MenuItem.Endpoint);

        protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
        {
            if (target.Action.Endpoint is null)
            {
                return ValidationResult.ValidResult;
            }

            if (target.Action.Endpoint.WorkflowName == null)
            {
                return ValidationResult.ValidResult;
            }

            if (target.Action.Endpoint.ViewName == null)
            {
                return ValidationResult.ValidResult;
            }

            // The cached lookup takes the first workflow with this name in any web project, not
            // only in the item's own project.
            var workflow = context.Entities.OfType<Core.Entities.Workflow.Workflow>().
                                                FirstOrDefault(w => w.Project is WebProject && w.Name == target.Action.Endpoint.WorkflowName);

            if (workflow is null)
            {
                // The fallback search is limited to the item's project; the extension test ignores
                // case, but the name match is exact.
                var file = target.Project.AllItems.OfType<FileAsset>()
                                                            .Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase))
                                                            .FirstOrDefault(f => f.NameWithoutExtension == target.Action.Endpoint.WorkflowName);

                if (file is null)
                {
                    return ValidationResult.ValidResult;
                }

                // Loading can return null, in which case view stays null below and the item
                // passes.
                workflow = await _repository.LoadWorkflowAsync(file);

                if (workflow is not null)
                {
                    // Adding the loaded workflow to the shared context lets later evaluations that
                    // use this context find it without loading the file again.
                    context.Entities.Add(workflow);
                }
            }


            var view = workflow is null ? null :
                    workflow.AllItems.OfType<WebView>().FirstOrDefault(v => v.Name == target.Action.Endpoint.ViewName);
            if (view is null)
            {
                return ValidationResult.ValidResult;
            }

            // Only TabBar views have tabs to check; any other view kind passes.
            var tabBar = view as TabBar;
            if (tabBar is null)
            {
                return ValidationResult.ValidResult;
            }

            // A null or empty tab name is not checked, even on a TabBar view.
            if (string.IsNullOrEmpty(target.Action.Endpoint.TabName))
            {
                return ValidationResult.ValidResult;
            }

            // The first tab with an exactly matching, case-sensitive name is enough to pass.
            var tab = tabBar.Tabs.FirstOrDefault(t => t.Name == target.Action.Endpoint.TabName);
            if (tab is null)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.TabNameNotFoundMessage, target.Action.Endpoint?.TabName, target.Name),
                    PropertyMessage = string.Format(Translations.TabNameNotFoundPropertyMessage, target.Action.Endpoint?.TabName)
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
