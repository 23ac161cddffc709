using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal;
using solroFen.Studio.Core.Contract.Internal.Components;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.ExcelHandling;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.Messaging;
using solroFen.Studio.Core.ProjectManagement;
using solroFen.Studio.Core.Settings;
using solroFen.Studio.Core.Validation;
using solroFen.Studio.Tests.Web;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// The core services joined as the program joins them: the components register their services
/// with the Microsoft registry, the bootstrapper's own registrations follow, the graph is built,
/// the components are initialized and their contributions connected. Only what the WPF layer
/// provides (platform, window presenter, the WPF registries) is stood in.
/// </summary>
internal sealed class CoreServicesKernel
{
    public CoreServicesKernel(params IComponent[] testComponents)
    {
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        // Registered first, so the real registries of the components below win.
        IgnoringRegistries.RegisterAll(registry);

        IComponent[] components = [new InternalContractComponent(), new CommandingComponent(), new SettingsComponent(),
            new MessagingComponent(), new FileStorageComponent(), new ProjectManagementComponent(), new ExcelHandlingComponent(), .. testComponents];
        foreach (var component in components)
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }

        // What no component registers: the bootstrapper does.
        registry.RegisterService<IAnalyzerRegistry, AnalyzerRegistry>();
        registry.RegisterService<ISolutionValidator, SolutionValidator>();
        registry.RegisterService<IComponentManager>(manager);
        registry.RegisterService<IComponentActivator, ComponentActivator>();

        registry.RegisterService<IPlatform>(new InlinePlatform());
        registry.RegisterService<IWindowPresenter>(WindowPresenter);

        Kernel = registry.BuildDependencyGraph();

        Kernel.Resolve<IComponentActivator>().InitializeAllComponentsAsync().GetAwaiter().GetResult();

        manager.RegisterContributionPoints(Kernel);
        HostConfigurationWatching.CloseSettingsWatcher(Kernel);
    }

    public RecordingWindowPresenter WindowPresenter { get; } = new();

    public IApplicationKernel Kernel { get; }

    public T Resolve<T>() where T : class => Kernel.Resolve<T>();
}

/// <summary>
/// Test stand-in for the WPF window presenter: records the windows it was asked to show.
/// </summary>
internal class RecordingWindowPresenter : IWindowPresenter
{
    private readonly TaskCompletionSource<string> _firstShown = new(TaskCreationOptions.RunContinuationsAsynchronously);

    public Task<string> FirstShown => _firstShown.Task;

    public void ShowWindow(string id) => _firstShown.TrySetResult(id);
}
