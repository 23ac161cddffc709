/*
 * Hosts a single-page wizard that lets the user pick a route target and turns that choice into an
 * Endpoint. The constructor replaces a missing filter with one that accepts everything, creates
 * the page view model with the current route, and shows the page. ExecuteAction reads the page's
 * selection and sets Route and, for views and tabs, Icon.
 */
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Controls.Properties;
using solroFen.Studio.Web.Entities;
using System.Linq;
using Endpoint = solroFen.Studio.Web.Entities.Endpoint;

namespace solroFen.Studio.Web.Controls.Routes
{
    public class ChooseRouteWizardViewModel : WizardViewModel
    {
        private readonly Endpoint _route;
        private readonly ChooseRoutePageViewModel _pageViewModel;

        /// <summary>
        /// Starts as null and is set only by ExecuteAction.
        /// </summary>
        public Endpoint Route { get; private set; }
        public string Icon { get; private set; } = "RouteIcon";

        public ChooseRouteWizardViewModel(Core.Entities.SolutionItems.Project project, IWebWorkflowRepository workflowRepository, Endpoint route, System.Predicate<Entity> filter = null)
        {
            _route = route;

            // Without this default, the page's filter calls would fail on a null delegate.
            filter ??= item => true;
            ActionButtonText = Translations.ChooseAccessText;

            _pageViewModel = new ChooseRoutePageViewModel(project, this, workflowRepository, route, filter);

            var page = new ChooseRoutePage(_pageViewModel);
            GoToPage(page);
        }

        public override void ExecuteAction()
        {
            // With zero or several nodes selected, Route and Icon stay unchanged.
            if (_pageViewModel.SelectedItems.Count() != 1)
                return;

            var selectedItem = _pageViewModel.SelectedItems.First();
            Endpoint endpoint = null;

            switch (selectedItem)
            {
                case EmptyNodeViewModel _:
                    // Choosing the empty node produces a null endpoint, which clears the route.
                    endpoint = null;
                    break;

                case CockpitNodeViewModel cockpitNodeViewModel:
                    endpoint = new Endpoint
                    {
                        CockpitName = cockpitNodeViewModel.Name
                    };
                    break;

                case LandingPageNodeViewModel landingPageNodeViewModel:
                    endpoint = new Endpoint
                    {
                        LandingPageName = landingPageNodeViewModel.Name
                    };
                    break;

                // Covers all remaining nodes. A tab resolves to its parent view, and anything else
                // must itself be a view. For example, tab T under view V of workflow W gives
                // WorkflowName W, ViewName V, TabName T and PointsToView true. Workflow nodes
                // produce a null endpoint.
                case NodeViewModel _:
                    var selectedTabModel = selectedItem as TabNodeViewModel;
                    var selectedViewModel = selectedTabModel?.Parent as ViewNodeViewModel ?? selectedItem as ViewNodeViewModel;

                    if (selectedViewModel != null)
                    {
                        var selectedWorkflowModel = selectedViewModel.Parent as WorkflowNodeViewModel;

                        if (selectedWorkflowModel != null)
                        {
                            endpoint = new Endpoint
                            {
                                WorkflowName = selectedWorkflowModel.Name,
                                ViewName = selectedViewModel.Name,
                                TabName = selectedTabModel?.Name,
                                PointsToView = true
                            };

                            if (selectedViewModel.IsForm)
                                endpoint.PointsToForm = true;

                            // Icon changes only in this branch, so picking a cockpit or landing
                            // page leaves the previous icon.
                            Icon = selectedTabModel != null ? "TabIcon" : selectedViewModel.Icon;
                        }
                    }
                    break;
            }

            // When the result equals the original route, the original instance is kept as Route.
            if (Equals(endpoint, _route))
                Route = _route;
            else
                Route = endpoint;
        }
    }
}
