/*
 * Lets the user pick a web endpoint in a modal wizard window bound to a
 * ChooseRouteWizardViewModel, which receives the project, the repository, the current endpoint and
 * the optional filter. Confirming returns a result holding the wizard's chosen route; otherwise
 * the canceled result is returned.
 */
using System;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using WebEndpoint = solroFen.Studio.Web.Entities.Endpoint;

namespace solroFen.Studio.Web.Controls.Routes
{
    public class EndpointSelector
    {
        private readonly Project _project;
        private readonly IWebWorkflowRepository _repository;
        private readonly Predicate<Entity> _filter;

        public EndpointSelector(Project project, IWebWorkflowRepository repository, Predicate<Entity> filter = null)
        {
            _project = project;
            _repository = repository;
            _filter = filter;
        }

        public SelectResult<WebEndpoint> SelectEndpoint(WebEndpoint existingRoute)
        {
            var chooseRouteWizard = new ChooseRouteWizardViewModel(_project, _repository, existingRoute, _filter);
            var wizardWindow = new WizardWindow
            {
                DataContext = chooseRouteWizard,
            };

            // ShowDialog returns a nullable bool, and only true counts as confirmation; false or
            // null cancels.
            if (wizardWindow.ShowDialog() == true)
            {
                return new SelectResult<WebEndpoint>(new [] { chooseRouteWizard.Route });
            }
            return SelectResult<WebEndpoint>.Canceled;
        }
    }
}
