/*
 * Collects the mobile validation analyzers and hands them to an analyzer registry. Initialize
 * resolves each analyzer from the kernel in three groups, domain, project and workflow, and stores
 * them in a private list. RegisterAnalyzers and UnregisterAnalyzers only walk that list, so
 * Initialize must run first or they have nothing to pass on. Registration hands over the analyzer
 * objects, while unregistration passes only their Ids.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Validation.Domain;
using solroFen.Studio.Mobile.Validation.Project;
using solroFen.Studio.Mobile.Validation.Workflow;

namespace solroFen.Studio.Mobile.Validation
{
    public class ValidationComponent : IComponent, IAnalyzerContributor
    {
        /// <summary>
        /// The component's name is its namespace, falling back to an empty string only when the
        /// type has no namespace.
        /// </summary>
        public string Name => typeof(ValidationComponent).Namespace ?? string.Empty;

        /// <summary>
        /// Written only by Initialize; the list is appended to and never cleared.
        /// </summary>
        private readonly List<IAnalyzer> _analyzers = new();

        /// <summary>
        /// The list follows call order, so domain analyzers come before project analyzers, and
        /// those before workflow analyzers, in both registration passes.
        /// </summary>
        public void Initialize(IApplicationKernel kernel)
        {
            InitializeDomainAnalyzers(kernel);
            InitializeProjectAnalyzers(kernel);
            InitializeWorkflowAnalyzers(kernel);
        }

        /// <summary>
        /// Analyzers that take constructor arguments, such as repositories, locators or edge
        /// managers, get them through kernel resolution and not from this component.
        /// </summary>
        private void InitializeDomainAnalyzers(IApplicationKernel kernel)
        {
            _analyzers.Add(kernel.Resolve<ClassExtensionShouldHaveClassAnalyzer>());
            _analyzers.Add(kernel.Resolve<AttributeExtensionShouldHaveAttributeAnalyzer>());
        }

        private void InitializeProjectAnalyzers(IApplicationKernel kernel)
        {
            _analyzers.Add(kernel.Resolve<ProjectNeedsStartRouteAnalyzer>());
            _analyzers.Add(kernel.Resolve<FilesOfProjectShouldHaveUniqueNameAnalyzer>());
            _analyzers.Add(kernel.Resolve<StartRouteShouldHaveValidWorkflowReferenceAnalyzer>());
            _analyzers.Add(kernel.Resolve<StartRouteShouldHaveValidActionReferenceAnalyzer>());
        }

        /// <summary>
        /// A workflow analyzer class is collected by this component only after a Resolve call for
        /// it is added to this list.
        /// </summary>
        private void InitializeWorkflowAnalyzers(IApplicationKernel kernel)
        {
            _analyzers.Add(kernel.Resolve<WorkflowItemShouldHaveOnlyOneOutgoingEdgeAnalyzer>());
            _analyzers.Add(kernel.Resolve<RoutesShouldNotDefineEndpointAndOutgoingEdgesAnalyzer>());
            _analyzers.Add(kernel.Resolve<RoutesShouldNotPointToSameWorkflowAnalyzer>());
            _analyzers.Add(kernel.Resolve<RoutesShouldHaveValidWorkflowReferenceAnalyzer>());
            _analyzers.Add(kernel.Resolve<RoutesShouldHaveValidElementReferenceAnalyzer>());
            _analyzers.Add(kernel.Resolve<FieldsMustHaveAttributeAnalyzer>());
            _analyzers.Add(kernel.Resolve<SettersMustHaveAttributeAnalyzer>());
            _analyzers.Add(kernel.Resolve<CapabilitiesMustPointToMenusAnalyzer>());
            _analyzers.Add(kernel.Resolve<CapabilityTilesMustPointToCorrectActionTypeAnalyzer>());
            _analyzers.Add(kernel.Resolve<TabsOrPagesMustConnectToValidViewAnalyzer>());
            _analyzers.Add(kernel.Resolve<PagesMustConnectToValidViewAnalyzer>());
            _analyzers.Add(kernel.Resolve<CellsMustHaveConnectedViewAnalyzer>());
            _analyzers.Add(kernel.Resolve<BoundClassShouldOwnFieldAnalyzer>());
            _analyzers.Add(kernel.Resolve<BoundClassShouldOwnTabAttributeAnalyzer>());
            _analyzers.Add(kernel.Resolve<BoundClassShouldOwnSwitchAttributeAnalyzer>());
            _analyzers.Add(kernel.Resolve<SwitchActionShouldHaveClassAnalyzer>());
            _analyzers.Add(kernel.Resolve<SwitchActionShouldHaveAttributeAnalyzer>());
            _analyzers.Add(kernel.Resolve<CreateEntityActionShouldEndInWizardAnalyzer>());
            _analyzers.Add(kernel.Resolve<BoundClassShouldOwnPageAttributeAnalyzer>());
            _analyzers.Add(kernel.Resolve<DataEdgeShouldConnectMatchingPortTypesAnalyzer>());
            _analyzers.Add(kernel.Resolve<BoundClassShouldOwnSetterAnalyzer>());
            _analyzers.Add(kernel.Resolve<BoundClassShouldOwnAccessAttributeAttributeAnalyzer>());
            _analyzers.Add(kernel.Resolve<AttributeSwitchObsoleteAnalyzer>());
            _analyzers.Add(kernel.Resolve<CreateEntityClassMustBeInstantiableAnalyzer>());
            _analyzers.Add(kernel.Resolve<BoundClassShouldOwnColorAccentAttributeAnalyzer>());
            _analyzers.Add(kernel.Resolve<ControlEdgeOfFieldDynamicShouldConnectToDynamicEventAnalyzer>());
            _analyzers.Add(kernel.Resolve<UsedClassesAndAttributesOfMobileWorkflowItemMustNotBeExcludedAnalyzer>());
        }

        public void RegisterAnalyzers(IAnalyzerRegistry registry)
        {
            // Each stored analyzer is passed to the registry in list order.
            _analyzers.ForEach(a => registry.RegisterAnalyzer(a));
        }

        public void UnregisterAnalyzers(IAnalyzerRegistry registry)
        {
            // Only each analyzer's Id is passed, so the registry must find what it removes by Id
            // rather than by the object.
            _analyzers.ForEach(a => registry.UnregisterAnalyzer(a.Id));
        }
    }
}
