/*
 * Opens the choose-route wizard as a modal window for an existing route. It returns the chosen
 * endpoint, or Canceled when the dialog is not confirmed.
 */
using System.Windows;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Controls.Routes;

public class EndpointSelector
{
    private readonly Predicate<WorkflowItem> _filter;
    private readonly MobileProject _project;
    private readonly IMobileWorkflowRepository _repository;

    public EndpointSelector(MobileProject project, IMobileWorkflowRepository repository, Predicate<WorkflowItem> filter)
    {
        _project = project;
        _repository = repository;
        _filter = filter;
    }

    public SelectResult<Endpoint> SelectEndpoint(Endpoint existingRoute)
    {
        var viewModel = new ChooseRouteWizardViewModel(_project, _repository, existingRoute, _filter);
        var window = new WizardWindow { DataContext = viewModel };

        // ShowDialog returns a nullable bool and only true counts as confirmed; the endpoint in
        // the result may still be null when the empty entry was picked.
        return window.ShowDialog() == true ? new SelectResult<Endpoint>([viewModel.Endpoint]) : SelectResult<Endpoint>.Canceled;
    }
}
