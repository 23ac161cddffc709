/*
 * Builds a ComponentManager over a MicrosoftServiceRegistry with four components and lets each
 * register its services. It then builds the kernel and has the resolved IComponentActivator
 * initialize every component before the contribution points are connected. The test component
 * keeps the ICommandManager it is given and contributes one command. The assertions check that
 * this is the kernel's own instance, that the command is reachable, and that deactivating all
 * components takes the command away again.
 */
using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Components;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Messaging;
using solroFen.Studio.Core.Settings;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// Tests in the TemporaryHome collection run one after another under xUnit, so the temporary home
/// each one creates is never in use by a parallel test.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class ComponentActivatorTests
{
    private class ToolComponent : IComponent, ICommandContributor
    {
        public string Name => "Test.Tool";

        public ICommandManager? CommandManager { get; private set; }

        /// <summary>
        /// The argument is kept so the test can check that it is the same ICommandManager the
        /// kernel resolves.
        /// </summary>
        public Task Initialize(ICommandManager commandManager)
        {
            CommandManager = commandManager;
            return Task.CompletedTask;
        }

        public void RegisterCommands(ICommandRegistry registry) => registry.RegisterCommand("Test.Run", new Command(() => { }));

        public void UnregisterCommands(ICommandRegistry registry) => registry.UnregisterCommand("Test.Run");
    }

    /// <summary>
    /// The bootstrapper initializes the components through the activator, with the parameters of
    /// Initialize resolved from the kernel; the exit routine deactivates them through it.
    /// </summary>
    [Fact]
    public async Task InitializesComponentsWithResolvedServicesAndDeactivatingDisconnectsTheirContributions()
    {
        using var home = new TemporaryHome();
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        var tool = new ToolComponent();
        IComponent[] components = [new CommandingComponent(), new SettingsComponent(), new MessagingComponent(), tool];
        foreach (var component in components)
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }
        registry.RegisterService<IPlatform>(new InlinePlatform());
        registry.RegisterService<IComponentManager>(manager);
        // Registered by type, so the kernel builds the activator itself once the graph exists.
        registry.RegisterService<IComponentActivator, ComponentActivator>();
        IgnoringRegistries.RegisterAll(registry);
        var kernel = registry.BuildDependencyGraph();
        await kernel.Resolve<IComponentActivator>().InitializeAllComponentsAsync();
        manager.RegisterContributionPoints(kernel);
        Assert.Same(kernel.Resolve<ICommandManager>(), tool.CommandManager);
        Assert.NotNull(kernel.Resolve<ICommandManager>().GetCommand("Test.Run"));

        // Expected to unregister the tool's command, so the lookup below gives null.
        kernel.Resolve<IComponentActivator>().DeactivateAllComponents();

        Assert.Null(kernel.Resolve<ICommandManager>().GetCommand("Test.Run"));
    }
}
