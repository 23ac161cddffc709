/*
 * Tests that the settings provider hands back a registered default, keeps a saved value and writes
 * it to settings.json in the documents folder, and that a kernel built afresh reads saved values
 * back from that file in the type asked for. Each kernel comes from BuildKernel, so a second call
 * stands for a restart, with nothing shared between the two but the file.
 */
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Settings;

namespace solroFen.Studio.Tests.Core;

[Collection(nameof(TemporaryHome))]
public class SettingsProviderTests
{
    /// <summary>
    /// Builds a fresh graph with only the settings component and an inline platform, which is
    /// enough to resolve the settings registry and the provider.
    /// </summary>
    private static IApplicationKernel BuildKernel()
    {
        var registry = new MicrosoftServiceRegistry();
        new SettingsComponent().RegisterServices(registry);
        registry.RegisterService<IPlatform>(new InlinePlatform());
        return registry.BuildDependencyGraph();
    }

    [Fact]
    public void ReturnsTheDefaultKeepsAChangedValueAndReadsItBackFromTheFile()
    {
        using var home = new TemporaryHome();
        var settingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "solroFen Studio", "settings.json");
        // TemporaryHome must redirect the documents folder, so the file written below lands in the
        // temporary home.
        Assert.StartsWith(home.Path, settingsFile);

        var kernel = BuildKernel();
        // The registered default is what LoadSetting returns while no value has been saved.
        kernel.Resolve<ISettingsRegistry>().RegisterSetting("OnStartUp.StartUpMode", "StartWindow");
        var settings = kernel.Resolve<ISettingsProvider>();

        Assert.Equal("StartWindow", settings.LoadSetting<string>("OnStartUp.StartUpMode"));
        settings.SaveSetting("OnStartUp.StartUpMode", "NoSolution");
        Assert.Equal("NoSolution", settings.LoadSetting<string>("OnStartUp.StartUpMode"));
        Assert.True(File.Exists(settingsFile));

        // A new provider, as after a restart, reads the value from the file.
        var restarted = BuildKernel();
        restarted.Resolve<ISettingsRegistry>().RegisterSetting("OnStartUp.StartUpMode", "StartWindow");
        Assert.Equal("NoSolution", restarted.Resolve<ISettingsProvider>().LoadSetting<string>("OnStartUp.StartUpMode"));
    }

    [Fact]
    public void ANumberAndAnObjectSavedToTheFileAreReadBackAsTheirTypes()
    {
        using var home = new TemporaryHome();
        var settings = BuildKernel().Resolve<ISettingsProvider>();
        settings.SaveSetting("Editor.FontSize", 14);
        settings.SaveSetting("Editor.Zoom", new Dictionary<string, int> { ["Workflow"] = 150 });

        // After a restart the number comes from the file as long and the object as JObject.
        var restarted = BuildKernel().Resolve<ISettingsProvider>();
        Assert.Equal(14, restarted.LoadSetting<int>("Editor.FontSize"));
        Assert.Equal(150, restarted.LoadSetting<Dictionary<string, int>>("Editor.Zoom")["Workflow"]);
    }
}
