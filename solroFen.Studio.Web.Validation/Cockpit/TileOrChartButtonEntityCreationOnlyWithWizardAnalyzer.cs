/*
 * Warns when a cockpit tile, chart button or other activator opens a URL in wizard, process or
 * query mode, but the endpoint resolves to something other than a wizard. EvaluateAsync narrows
 * the target step by step and returns the valid result at the first filter that fails. It then
 * asks the injected view locator to resolve the endpoint within the item's project. A warning is
 * produced only when that lookup finds an item that is not a Wizard, and the message text is
 * chosen by the target's concrete type.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Validation.Cockpit
{
    internal class TileOrChartButtonEntityCreationOnlyWithWizardAnalyzer : Analyzer<ICockpitActivator>
    {
        /// <summary>
        /// Resolves route endpoints to project items; set by the constructor and called at most
        /// once per evaluation.
        /// </summary>
        private readonly IValidationContextViewLocator _viewLocator;

        public TileOrChartButtonEntityCreationOnlyWithWizardAnalyzer(IValidationContextViewLocator viewLocator)
        {
            _viewLocator = viewLocator;
        }

        public override string Id => "SCP0022";
        public override Severity Severity => Severity.Warning;

        /// <summary>
        /// Issues are reported against the RouteMode property rather than the endpoint.
        /// </summary>
        public override string PropertyName => nameof(IRouteOwner.RouteMode);

        protected override async System.Threading.Tasks.Task<ValidationResult> EvaluateAsync(ICockpitActivator target, EntityCache context)
        {
            // All conditions must hold before any check runs: a URL action, an IRouteOwner with a
            // non-null endpoint, and a CockpitItem whose Project scopes the lookup.
            if (target.Action.Type != ActionType.URL || target is not IRouteOwner routeOwner || routeOwner.Endpoint is null || target is not CockpitItem cockpitItem)
                return ValidationResult.ValidResult;

            // Only the five listed modes are checked; any other mode passes.
            switch (routeOwner.RouteMode)
            {
                case RouteMode.Wizard:
                case RouteMode.Process:
                case RouteMode.Query:
                case RouteMode.Processes:
                case RouteMode.Queries:
                    break;
                default:
                    return ValidationResult.ValidResult;
            }

            var item = await _viewLocator.LocateItemAsync(routeOwner.Endpoint, context, cockpitItem.Project);
            // An endpoint that resolves to nothing counts as valid here; only a resolved item that
            // is not a wizard triggers the warning.
            if (item is null or Wizard)
                return ValidationResult.ValidResult;

            string msg;
            if (target is Tile)
            {
                msg = string.Format(Properties.Translations.TileEntityCreationOnlyWithWizardMessage, target.Name);
            }
            else if (target is ChartButton)
            {
                msg = string.Format(Properties.Translations.ChartButtonEntityCreationOnlyWithWizardMessage, target.Name);
            }
            else
            {
                msg = string.Format(Properties.Translations.ElementEntityCreationOnlyWithWizardMessage, target.Name);
            }
            
            return new ValidationResult(Id)
            {
                Message = msg,
                PropertyMessage = string.Format(Properties.Translations.EntityCreationOnlyWithWizardPropertyMessage)
            };
        }
    }
}
