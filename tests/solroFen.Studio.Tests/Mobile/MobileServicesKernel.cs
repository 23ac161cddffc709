using solroFen.Studio.Core.ClassRoutines;
using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Editors;
using solroFen.Studio.Core.FileStorage.Observer;
using solroFen.Studio.Core.LanguageRoutines;
using solroFen.Studio.Core.Messaging;
using solroFen.Studio.Core.Settings;
using solroFen.Studio.Core.Validation;
using solroFen.Studio.Core.WindowsNetworkConnection;
using solroFen.Studio.Core.SolutionRoutines;
using solroFen.Studio.Core.WorkflowRoutines;
using solroFen.Studio.InformationService.CacheStorage;
using solroFen.Studio.InformationService.Caching;
using solroFen.Studio.InformationService.ClassManagement;
using solroFen.Studio.InformationService.Connection;
using solroFen.Studio.Mobile.Export;
using solroFen.Studio.Mobile.Import;
using solroFen.Studio.Mobile.Routines;
using solroFen.Studio.Mobile.Validation;
using solroFen.Studio.Tests.Core;
using solroFen.Studio.Tests.Web;
using CoreFileStorage = solroFen.Studio.Core.FileStorage.FileStorageComponent;
using CoreProjectManagement = solroFen.Studio.Core.ProjectManagement.ProjectManagementComponent;
using MobileFileStorage = solroFen.Studio.Mobile.FileStorage.FileStorageComponent;
using MobileProjectManagement = solroFen.Studio.Mobile.ProjectManagement.ProjectManagementComponent;

namespace solroFen.Studio.Tests.Mobile;

/// <summary>
/// The core and mobile services joined as the program joins them: the components register their
/// services, the graph is built, the components are initialized and their contributions connected.
/// Only the shell (platform, explorer, dialogs) is stood in.
/// </summary>
internal sealed class MobileServicesKernel
{
    /// <param name="serviceComponents">Components whose services are added as well; their other
    /// contributions (commands, menus, documents) are left to the test.</param>
    public MobileServicesKernel(params IServiceContributor[] serviceComponents)
    {
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        // Runs on the fresh registry before any component adds its services.
        IgnoringRegistries.RegisterAll(registry);

        // The three field instances sit in this array so that the objects whose services are
        // registered here are the same ones initialized after the graph is built. Field
        // initializers run before the constructor body, so they are already set at this point.
        IComponent[] components = [new InternalContractComponent(), new CommandingComponent(), new MessagingComponent(),
            new SettingsComponent(), new EditorsComponent(), new CoreProjectManagement(), _coreFileStorage, new SolutionRoutinesComponent(),
            new WorkflowRoutinesComponent(), new LanguageRoutinesComponent(), new ClassRoutinesComponent(), new CacheStoringComponent(), new CachingComponent(),
            new ClassManagementComponent(), new InformationServiceComponent(),
            new MobileFileStorage(), _routines, new MobileProjectManagement(), new ExportComponent(), new ImportComponent(),
            _validation, new UncConnectionComponent()];
        foreach (var component in components)
        {
            // Adding the component to the manager as well as registering its services lets
            // RegisterContributionPoints connect it once the kernel exists.
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }

        // Extra components go into the same registry and must do so before BuildDependencyGraph,
        // after which registration is over.
        foreach (var component in serviceComponents)
        {
            component.RegisterServices(registry);
        }

        // What no component registers: the bootstrapper does.
        registry.RegisterService<IAnalyzerRegistry, AnalyzerRegistry>();
        // SolutionValidator is registered under both ISolutionValidator and IValidator, so callers
        // of either interface get that type.
        registry.RegisterService<ISolutionValidator, SolutionValidator>();
        registry.RegisterService<IValidator, SolutionValidator>();
        registry.RegisterService<IWindowPresenter>(WindowPresenter);
        registry.RegisterService<IPlatform>(Platform);
        // One Shell object answers for all five presenter interfaces, so every call to them can be
        // watched through one property.
        registry.RegisterService<ISolutionItemPresenter>(Shell);
        registry.RegisterService<IFileSystemDialogPresenter>(Shell);
        registry.RegisterService<IDeletionConfirmationPresenter>(Shell);
        registry.RegisterService<IDialogPresenter>(Shell);
        registry.RegisterService<IDocumentPresenter>(Shell);

        // Everything resolved from here on comes from this graph. The Initialize calls below have
        // to wait for it because they take resolved services.
        Kernel = registry.BuildDependencyGraph();

        // Gives the core file storage the SolutionObserver from the graph.
        _coreFileStorage.Initialize(Kernel.Resolve<SolutionObserver>());
        _routines.Initialize(Kernel.Resolve<IMessageBroker>(), Kernel.Resolve<EndpointUpdater>());
        // The validation component receives the whole kernel rather than single services.
        _validation.Initialize(Kernel);

        // Runs after every component is initialized, so contributions are connected to components
        // that already hold their dependencies.
        manager.RegisterContributionPoints(Kernel);
        // Takes the built kernel and is the last step of construction.
        HostConfigurationWatching.CloseSettingsWatcher(Kernel);
    }

    /// <summary>
    /// Created by the initializer so that it can appear in the component array and still be reached
    /// for Initialize.
    /// </summary>
    private readonly CoreFileStorage _coreFileStorage = new();

    private readonly RoutinesComponent _routines = new();

    private readonly ValidationComponent _validation = new();

    /// <summary>
    /// Records what the code under test asks the window presenter to do.
    /// </summary>
    public RecordingWindowPresenter WindowPresenter { get; } = new();

    public QueuedPlatform Platform { get; } = new();

    public SolutionExplorerStandIn Shell { get; } = new();

    public IApplicationKernel Kernel { get; }

    /// <summary>
    /// Shorthand for Kernel.Resolve, so tests need not go through the Kernel property.
    /// </summary>
    public T Resolve<T>() where T : class => Kernel.Resolve<T>();
}
