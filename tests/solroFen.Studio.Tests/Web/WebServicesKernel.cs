/*
 * Builds one service graph from the core, information service and web components, following the
 * sequence the code below keeps. Every component is added and registers its services, and the
 * remaining services are registered by hand together with the platform, licence manager and shell
 * objects. Then the graph is built, three components kept in fields are initialized with resolved
 * services, and contribution points are connected. Each instance has its own graph, so a test that
 * creates a second kernel reads the same files through fresh services. Resolve forwards to the
 * built kernel.
 */
using solroFen.Studio.Core.ClassRoutines;
using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Editors;
using solroFen.Studio.Core.LanguageRoutines;
using solroFen.Studio.Core.FileStorage.Observer;
using solroFen.Studio.Core.Messaging;
using solroFen.Studio.Core.Settings;
using solroFen.Studio.Core.SolutionRoutines;
using solroFen.Studio.Core.Validation;
using solroFen.Studio.Core.WorkflowRoutines;
using solroFen.Studio.InformationService.CacheStorage;
using solroFen.Studio.InformationService.Caching;
using solroFen.Studio.InformationService.ClassManagement;
using solroFen.Studio.InformationService.Connection;
using solroFen.Studio.Tests.Core;
using solroFen.Studio.Web.Export;
using solroFen.Studio.Web.Import;
using solroFen.Studio.Web.Mapping;
using solroFen.Studio.Web.Migration;
using solroFen.Studio.Web.Routines;
using CoreFileStorage = solroFen.Studio.Core.FileStorage.FileStorageComponent;
using CoreProjectManagement = solroFen.Studio.Core.ProjectManagement.ProjectManagementComponent;
using WebFileStorage = solroFen.Studio.Web.FileStorage.FileStorageComponent;
using WebProjectManagement = solroFen.Studio.Web.ProjectManagement.ProjectManagementComponent;
using WebValidation = solroFen.Studio.Web.Validation.ValidationComponent;

namespace solroFen.Studio.Tests.Web;

/// <summary>
/// The core and web services joined as the program joins them: the components register their
/// services, the graph is built, the components are initialized and their contributions connected.
/// Only the shell (platform, explorer, dialogs, main window)
/// and the licence library are stood in.
/// </summary>
internal sealed class WebServicesKernel
{
    public WebServicesKernel()
    {
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        // IgnoringRegistries.RegisterAll runs on the registry before any component registers its
        // services.
        IgnoringRegistries.RegisterAll(registry);

        IComponent[] components = [new InternalContractComponent(), new CommandingComponent(), new MessagingComponent(),
            new SettingsComponent(), new EditorsComponent(), new CoreProjectManagement(), _coreFileStorage,
            new SolutionRoutinesComponent(), new WorkflowRoutinesComponent(), new ClassRoutinesComponent(), new LanguageRoutinesComponent(),
            new CacheStoringComponent(), new CachingComponent(), new ClassManagementComponent(), new InformationServiceComponent(),
            new WebFileStorage(), new MappingComponent(), new MigrationComponent(), _routines, new WebProjectManagement(),
            new ExportComponent(), new ImportComponent(), _validation];
        // Components are added and register in array order. The three held in fields are the ones
        // that need Initialize once the graph exists.
        foreach (var component in components)
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }

        // What no component registers: the bootstrapper does.
        registry.RegisterService<IAnalyzerRegistry, AnalyzerRegistry>();
        // SolutionValidator is registered under both ISolutionValidator and IValidator.
        registry.RegisterService<ISolutionValidator, SolutionValidator>();
        registry.RegisterService<IValidator, SolutionValidator>();

        // Platform is exposed as a property, so tests reach the same QueuedPlatform object the
        // services receive.
        registry.RegisterService<IPlatform>(Platform);
        registry.RegisterService<ILicenseManager>(new RefusingLicenseManager());
        // One ShellStandIn object answers four interfaces, and the object in Shell answers the
        // five presenter interfaces. Tests set Shell.AddTarget to choose where IFileCreator puts
        // new files.
        var shell = new ShellStandIn();
        registry.RegisterService<IShell>(shell);
        registry.RegisterService<ISolutionHistory>(shell);
        registry.RegisterService<IDocumentLayoutSerializer>(shell);
        registry.RegisterService<IWhatsNew>(shell);
        registry.RegisterService<ISolutionItemPresenter>(Shell);
        registry.RegisterService<IFileSystemDialogPresenter>(Shell);
        registry.RegisterService<IDeletionConfirmationPresenter>(Shell);
        registry.RegisterService<IDialogPresenter>(Shell);
        registry.RegisterService<IDocumentPresenter>(Shell);

        // Nothing can be resolved before BuildDependencyGraph. The Initialize calls below take
        // services from the finished graph, which is why these components are kept in fields
        // instead of being created inline.
        Kernel = registry.BuildDependencyGraph();

        _coreFileStorage.Initialize(Kernel.Resolve<SolutionObserver>());
        // The routines component gets its broker and updaters only here, because they are resolved
        // from the graph it helped to register.
        _routines.Initialize(Kernel.Resolve<IMessageBroker>(), Kernel.Resolve<EndpointUpdater>(), Kernel.Resolve<TeaserUpdater>());

        _validation.Initialize(Kernel);

        // Contribution points are connected last, after every component has registered and the
        // initialized ones have their services.
        manager.RegisterContributionPoints(Kernel);
        HostConfigurationWatching.CloseSettingsWatcher(Kernel);
    }

    private readonly CoreFileStorage _coreFileStorage = new();

    private readonly RoutinesComponent _routines = new();

    private readonly WebValidation _validation = new();

    public QueuedPlatform Platform { get; } = new();

    public SolutionExplorerStandIn Shell { get; } = new();

    public IApplicationKernel Kernel { get; }

    /// <summary>
    /// T must be a reference type.
    /// </summary>
    public T Resolve<T>() where T : class => Kernel.Resolve<T>();
}
