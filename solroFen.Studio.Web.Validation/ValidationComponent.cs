/*
 * Plugs the web validation rules into the application. It registers four helper services with the
 * service registry. On Initialize, it resolves a fixed set of project, menu, cockpit and workflow
 * analyzers through the application kernel and keeps them in a list. RegisterAnalyzers hands that
 * list to an analyzer registry one by one, and UnregisterAnalyzers removes the same analyzers
 * again by Id. The list starts empty and is filled only in Initialize, so Initialize has to run
 * before RegisterAnalyzers for anything to be registered.
 */
using System.Collections.Generic;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Validation.Cockpit;
using solroFen.Studio.Web.Validation.Menu;
using solroFen.Studio.Web.Validation.Project;
using solroFen.Studio.Web.Validation.Workflow;

namespace solroFen.Studio.Web.Validation;

public class ValidationComponent : IComponent, IAnalyzerContributor, IServiceContributor
{
    /// <summary>
    /// Filled only by AddAnalyzer, in the order the Initialize helpers call it. The same instances
    /// are later registered and unregistered.
    /// </summary>
    private readonly List<IAnalyzer> _analyzers = new();

    /// <summary>
    ///     The application kernel to be used for resolving type instances.
    /// </summary>
    private IApplicationKernel? _kernel;

    /// <summary>
    ///     The name of the component.
    /// </summary>
    public string Name => typeof(ValidationComponent).Namespace ?? string.Empty;

    /// <summary>
    ///     Registers additional services (e.g. other components, or services).
    /// </summary>
    /// <param name="registry">The registry to register services and other components with.</param>
    public void RegisterServices(IServiceRegistry registry)
    {
        // The two fixers, the attribute string converter and the picker builder are registered as
        // services of this component. None of them is added through AddAnalyzer, so none of them
        // ends up in _analyzers or reaches the analyzer registry.
        registry.RegisterService<ReferencePickerPropertyFixer>();
        registry.RegisterService<AttributeStringConverter>();
        registry.RegisterService<ReferencePickerFilterPropertyFixer>();
        registry.RegisterService<PickerBuilder>();
    }

    /// <summary>
    ///     Initializes the component.
    /// </summary>
    public void Initialize(IApplicationKernel kernel)
    {
        // The kernel has to be stored before the group helpers run. AddAnalyzer resolves every
        // instance through it and has no other way to obtain one.
        _kernel = kernel;

        // The four groups run in this fixed order. That order becomes the order of _analyzers, and
        // so the order in which RegisterAnalyzers passes analyzers to the registry.
        InitializeProjectAnalyzers();
        InitializeMenuAnalyzers();
        InitializeCockpitAnalyzers();
        InitializeWorkflowAnalyzers();
    }

    /// <summary>
    /// Each group helper only lists analyzer types, while AddAnalyzer does the resolving and
    /// storing. Adding a rule therefore takes one more AddAnalyzer line in the matching group, and
    /// removing a line drops that rule from both registration and unregistration. This group holds
    /// three project analyzers.
    /// </summary>
    private void InitializeProjectAnalyzers()
    {
        AddAnalyzer<ProjectNeedsMainMenuFileAnalyzer>();
        AddAnalyzer<ProjectMustHaveTargetVersion2024_v202Analyzer>();
        AddAnalyzer<FilesOfProjectShouldHaveUniqueNameAnalyzer>();
    }

    /// <summary>
    /// The menu group adds fifteen analyzers. Each type is resolved through the kernel once per
    /// Initialize call.
    /// </summary>
    private void InitializeMenuAnalyzers()
    {
        AddAnalyzer<MenuItemActionShouldHaveValidActionModeAnalyzer>();
        AddAnalyzer<MenuItemRouteShouldHaveValidCockpitReferenceAnalyzer>();
        AddAnalyzer<MenuItemRouteShouldHaveValidWorkflowReferenceAnalyzer>();
        AddAnalyzer<MenuItemRouteShouldHaveValidLandingPageReferenceAnalyzer>();
        AddAnalyzer<MenuItemRouteShouldHaveValidViewReferenceAnalyzer>();
        AddAnalyzer<MenuItemRouteShouldHaveValidTabReferenceAnalyzer>();
        AddAnalyzer<CustomPropertyUserRolesObsoleteAnalyzer>();
        AddAnalyzer<MenuItemCustomPropertyActionWithTypeUrlObsoleteAnalyzer>();
        AddAnalyzer<MenuItemCustomPropertyActionWithFunctionObsoleteAnalyzer>();
        AddAnalyzer<MenuItemActionDefaultValueAttributeShouldMatchEndpointBindingAnalyzer>();
        AddAnalyzer<MenuItemActionShouldHaveValidRouteModeAnalyzer>();
        AddAnalyzer<MenuItemEntityCreationOnlyWithWizardAnalyzer>();
        AddAnalyzer<MenuItemNamesShouldNotContainWhitespaceAnalyzer>();
        AddAnalyzer<CustomPropertyMenuItemFiltersObsoleteAnalyzer>();
        AddAnalyzer<MenuItemShouldHaveEitherChildrenOrActionAnalyzer>();
    }

    /// <summary>
    /// The cockpit group adds twenty-five analyzers. Its position after the menu group places them
    /// after the menu analyzers in the registration order.
    /// </summary>
    private void InitializeCockpitAnalyzers()
    {
        AddAnalyzer<CustomPropertyTileWidthObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertyWidgetWidthObsoleteAnalyzer>();
        AddAnalyzer<DonutChartNeedsFilterAnalyzer>();
        AddAnalyzer<RouteTileActionShouldHaveRouteAnalyzer>();
        AddAnalyzer<TileRouteShouldHaveValidCockpitReferenceAnalyzer>();
        AddAnalyzer<TileRouteShouldHaveValidWorkflowReferenceAnalyzer>();
        AddAnalyzer<TileRouteShouldHaveValidLandingPageReferenceAnalyzer>();
        AddAnalyzer<TileRouteShouldHaveValidViewReferenceAnalyzer>();
        AddAnalyzer<TileRouteShouldHaveValidTabReferenceAnalyzer>();
        AddAnalyzer<BoundClassShouldOwnDonutChartAttributeAnalyzer>();
        AddAnalyzer<BoundClassShouldOwnXAxisAnalyzer>();
        AddAnalyzer<BoundClassShouldOwnYAxisAnalyzer>();
        AddAnalyzer<TileActionDefaultValueAttributeShouldMatchEndpointBindingAnalyzer>();
        AddAnalyzer<ButtonActionDefaultValueAttributeShouldMatchEndpointBindingAnalyzer>();
        AddAnalyzer<TileOrChartButtonActionShouldHaveValidActionModeAnalyzer>();
        AddAnalyzer<TileOrChartButtonActionShouldHaveValidRouteModeAnalyzer>();
        AddAnalyzer<CockpitItemNamesShouldNotContainWhitespaceAnalyzer>();
        AddAnalyzer<CustomPropertyChartIsPrintableObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertyChartButtonFiltersObsoleteAnalyzer>();
        AddAnalyzer<DonutChartAttributeReferenceClassShouldOwnColorAttributeAnalyzer>();
        AddAnalyzer<TileOrChartButtonCustomPropertyActionWithTypeUrlObsoleteAnalyzer>();
        AddAnalyzer<TileOrChartButtonEntityCreationOnlyWithWizardAnalyzer>();
        AddAnalyzer<TileOrChartButtonCustomPropertyActionWithFunctionObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertyDonutChartColorAttributeObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertyDonutChartUseDisplayColorObsoleteAnalyzer>();
    }

    /// <summary>
    /// The workflow group is the largest, with fifty-three analyzers. Being last, its analyzers are
    /// handed to the registry after all the others, so the full list holds ninety-six analyzers in
    /// total.
    /// </summary>
    private void InitializeWorkflowAnalyzers()
    {
        AddAnalyzer<ViewNamesMustBeUniqueAnalyzer>();
        AddAnalyzer<DataboundViewsShouldHaveBindingsAnalyzer>();
        AddAnalyzer<FieldsOrColumnsMustHaveAttributeAnalyzer>();
        AddAnalyzer<CustomPropertyFieldClassObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertyFieldControlTypeObsoleteAnalyzer>();
        AddAnalyzer<RouteShouldHaveValidCockpitReferenceAnalyzer>();
        AddAnalyzer<RouteShouldHaveValidWorkflowReferenceAnalyzer>();
        AddAnalyzer<RouteShouldHaveValidLandingPageReferenceAnalyzer>();
        AddAnalyzer<RouteShouldHaveValidViewReferenceAnalyzer>();
        AddAnalyzer<RouteShouldHaveValidTabReferenceAnalyzer>();
        AddAnalyzer<RouteModesShouldHaveValidModeAnalyzer>();
        AddAnalyzer<BoundClassShouldOwnSortFieldAnalyzer>();
        AddAnalyzer<BoundClassShouldOwnColumnAnalyzer>();
        AddAnalyzer<BoundClassShouldOwnFieldAnalyzer>();
        AddAnalyzer<BoundClassShouldOwnTitleAnalyzer>();
        AddAnalyzer<BoundClassShouldOwnPageAttributeAnalyzer>();
        AddAnalyzer<BoundClassShouldOwnTabAttributeAnalyzer>();
        AddAnalyzer<SettersMustHaveAttributeAnalyzer>();
        AddAnalyzer<WorkflowItemMustNotHaveDuplicateIdAnalyzer>();
        AddAnalyzer<CustomPropertyActionEndpointPlusTypeUrlObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertyActionFunctionObsoleteAnalyzer>();
        AddAnalyzer<ListsMustNotConnectToFormsDirectlyAnalyzer>();
        AddAnalyzer<RouteDefaultValueAttributeShouldMatchEndpointBindingAnalyzer>();
        AddAnalyzer<WorkflowItemShouldHaveOnlyOneOutgoingEdgeAnalyzer>();
        AddAnalyzer<RouteShouldNotDefineEndpointAndOutgoingEdgeAnalyzer>();
        AddAnalyzer<RouteShouldNotPointToSameWorkflowAnalyzer>();
        AddAnalyzer<RouteHandleAttributeShouldNotBeNullAnalyzer>();
        AddAnalyzer<RouteEntityCreationOnlyWithWizardAnalyzer>();
        AddAnalyzer<RouteHandleAttributeShouldMatchBindingAnalyzer>();
        AddAnalyzer<CustomPropertyRouteHandleAttributeObsoleteAnalyzer>();
        AddAnalyzer<ListFieldsNotSupportedAnalyzer>();
        AddAnalyzer<FormActionsShouldHaveValidCommandAnalyzer>();
        AddAnalyzer<ListActionsShouldHaveValidCommandAnalyzer>();
        AddAnalyzer<TabOrPageMustHaveCorrectChildViewAnalyzer>();
        AddAnalyzer<CustomPropertyDefaultValuesObsoleteAnalyzer>();
        AddAnalyzer<TabsOrPagesMustNotPointToTabBarsAndWizardsAnalyzer>();
        AddAnalyzer<WizardShouldPointToTabBarAnalyzer>();
        AddAnalyzer<CustomPropertyWizardTargetSubmitViewObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertyFieldHelpTextObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertyReferencePickerSourceUseDisplayColorObsoleteAnalyzer>();
        AddAnalyzer<AttributeReferenceClassShouldOwnReferencePickerSourceColorAttributeAnalyzer>();
        AddAnalyzer<ColumnsAndFieldsShouldOnlyTransitionToSelectListsAnalyzer>();
        AddAnalyzer<CustomPropertyCatalogColumnsObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertyReferencePickerSourceSearchableColumnsObsoleteAnalyzer>();
        AddAnalyzer<WorkflowItemNamesShouldNotContainWhitespaceAnalyzer>();
        AddAnalyzer<CustomPropertyValueFormatObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertySearchableVirtualAttributesObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertySearchableColumnAttributesObsoleteAnalyzer>();
        AddAnalyzer<TabOrPageListAttributeMustNotBeEmptyAnalyzer>();
        AddAnalyzer<TabOrPageChildListShouldOwnTargetReferenceAnalyzer>();
        AddAnalyzer<CustomPropertyReferencePickerSourceColorAttributeObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertyListDefaultFilterFileNameObsoleteAnalyzer>();
        AddAnalyzer<CustomPropertyFilterObsoleteAnalyzer>();
    }

    /// <summary>
    /// Resolves T from the kernel and appends the instance. The class and IAnalyzer constraints
    /// allow only analyzer types. The null-forgiving access means that a call made while _kernel is
    /// still null throws a NullReferenceException.
    /// </summary>
    private void AddAnalyzer<T>() where T : class, IAnalyzer
    {
        _analyzers.Add(_kernel!.Resolve<T>());
    }

    /// <summary>
    ///     Registers all analyzers contained in the component.
    /// </summary>
    /// <param name="registry">The registry to register the analyzers with.</param>
    public void RegisterAnalyzers(IAnalyzerRegistry registry)
    {
        // Each stored instance is passed to the registry in list order. When the list is empty,
        // nothing is registered.
        _analyzers.ForEach(a => registry.RegisterAnalyzer(a));
    }

    /// <summary>
    ///     Unregisters all analyzers contained in the component.
    /// </summary>
    public void UnregisterAnalyzers(IAnalyzerRegistry registry)
    {
        // Removal goes by Id rather than by instance. It therefore relies on each analyzer
        // reporting the same Id it had when it was registered.
        _analyzers.ForEach(a => registry.UnregisterAnalyzer(a.Id));
    }
}
