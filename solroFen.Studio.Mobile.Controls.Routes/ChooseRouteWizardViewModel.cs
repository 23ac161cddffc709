/*
 * Puts ChooseRoutePageViewModel into a one-page wizard. The constructor gives the page view model
 * GoNext as its confirm callback and shows the page. ExecuteAction then turns the page's selection
 * into Endpoint.
 */
using solroFen.Studio.Mobile.Controls.Routes.Properties;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Controls.Routes;

/// <summary>
/// One-page wizard that lets the user pick the workflow item a route points to.
/// </summary>
public class ChooseRouteWizardViewModel : WizardViewModel
{
    private readonly Endpoint _route;
    private readonly ChooseRoutePageViewModel _pageViewModel;

    public ChooseRouteWizardViewModel(MobileProject project, IMobileWorkflowRepository workflowRepository, Endpoint route, Predicate<WorkflowItem> filter)
    {
        _route = route;
        ActionButtonText = Translations.ChooseAccessText;

        _pageViewModel = new ChooseRoutePageViewModel(project, workflowRepository, route, filter, GoNext);

        GoToPage(new ChooseRoutePage(_pageViewModel));
    }

    public Endpoint Endpoint { get; private set; }

    public override void ExecuteAction()
    {
        var endpoint = _pageViewModel.GetSelectedEndpoint();

        // If the selection equals the old route, the caller gets back the instance it passed in,
        // and a null on both sides gives null.
        Endpoint = Equals(endpoint, _route) ? _route : endpoint;
    }
}
