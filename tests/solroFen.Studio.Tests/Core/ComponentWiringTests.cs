/*
 * Builds the service graph from five components and checks that each kind of contribution arrives:
 * services by registration order, commands through the command manager, and settings through the
 * settings provider. The contribution points are connected only after BuildDependencyGraph,
 * against the built kernel. Unregistering the contribution points of one component must then
 * remove its command.
 */
using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Messaging;
using solroFen.Studio.Core.Settings;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// Shares the TemporaryHome collection with the other tests that create one, so xUnit runs them one
/// at a time rather than in parallel.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class ComponentWiringTests
{
    /// <summary>
    /// A component as the plugins are written: services, a command and a setting.
    /// </summary>
    private class ToolComponent : IComponent, IServiceContributor, ICommandContributor, ISettingsContributor
    {
        public string Name => "Test.Tool";

        public int Executions { get; private set; }

        /// <summary>
        /// ListLogger is registered here first, and LaterComponent, added after this component,
        /// registers OtherLogger for the same contract.
        /// </summary>
        public void RegisterServices(IServiceRegistry registry) => registry.RegisterService<ILogger, ListLogger>();

        /// <summary>
        /// Each Execute adds one, so the single call through the command manager below gives 1.
        /// </summary>
        public void RegisterCommands(ICommandRegistry registry) => registry.RegisterCommand("Test.Run", new Command(() => Executions++));

        public void UnregisterCommands(ICommandRegistry registry) => registry.UnregisterCommand("Test.Run");

        public void RegisterSettings(ISettingsRegistry registry) => registry.RegisterSetting("Test.Mode", "Fast");

        public void UnregisterSettings(ISettingsRegistry registry) => registry.UnregisterSettings("Test.Mode");
    }

    /// <summary>
    /// Registers another logger for the same contract.
    /// </summary>
    private class LaterComponent : IComponent, IServiceContributor
    {
        public string Name => "Test.Later";

        public void RegisterServices(IServiceRegistry registry) => registry.RegisterService<ILogger, OtherLogger>();
    }

    [Fact]
    public void RegistersServicesBuildsTheGraphAndConnectsTheContributions()
    {
        using var home = new TemporaryHome();
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        var tool = new ToolComponent();
        // The order matters: LaterComponent comes after tool, so its logger registration is the
        // later one, and that is the one asserted below.
        IComponent[] components = [new CommandingComponent(), new SettingsComponent(), new MessagingComponent(), tool, new LaterComponent()];
        foreach (var component in components)
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }
        registry.RegisterService<IPlatform>(new InlinePlatform());
        IgnoringRegistries.RegisterAll(registry);

        var kernel = registry.BuildDependencyGraph();
        manager.RegisterContributionPoints(kernel);

        // The last registration of a contract wins.
        Assert.IsType<OtherLogger>(kernel.Resolve<ILogger>());
        // The command reached the command registry and runs through the command manager.
        var command = kernel.Resolve<ICommandManager>().GetCommand("Test.Run");
        Assert.NotNull(command);
        command.Execute();
        Assert.Equal(1, tool.Executions);
        // The setting reached the settings registry, and the provider behind it is the same one.
        Assert.Equal("Fast", kernel.Resolve<ISettingsProvider>().LoadSetting<string>("Test.Mode"));

        // Only tool's contributions are removed here, and the assertion covers the command but not
        // the setting.
        manager.UnregisterContributionPoints(tool);

        Assert.Null(kernel.Resolve<ICommandManager>().GetCommand("Test.Run"));
    }
}
