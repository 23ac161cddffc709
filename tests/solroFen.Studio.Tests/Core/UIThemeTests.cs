using solroFen.Studio.Core.Commanding;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Theming;
using solroFen.Studio.Core.DarkTheme;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.LightTheme;
using solroFen.Studio.Core.Settings;
using solroFen.Studio.Core.Theming;
using solroFen.Studio.Core.Theming.EnvironmentSettings;

namespace solroFen.Studio.Tests.Core;

[Collection(nameof(TemporaryHome))]
public class UIThemeTests
{
    /// <summary>
    /// The theme manager with the resource dictionaries left out (they need WPF); it notes which
    /// themes it applied.
    /// </summary>
    private class RecordingThemeManager(ISettingsProvider settingsProvider) : ThemeManager(settingsProvider)
    {
        public List<string> Applied { get; } = [];

        protected override void ApplyResources(Theme theme) => Applied.Add(theme.Id);
    }

    /// <summary>
    /// Starts the parts as the program does: services, then the registries get the themes and
    /// settings. The Theming component's services and options page are WPF controls, so its
    /// manager and page view model are registered here and only its settings are contributed.
    /// </summary>
    private static IApplicationKernel Start()
    {
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        registry.RegisterService<IPlatform>(new InlinePlatform());
        IgnoringRegistries.RegisterAll(registry);
        foreach (var component in new IComponent[] { new CommandingComponent(), new SettingsComponent(), new LightThemeComponent(), new DarkThemeComponent() })
        {
            manager.AddComponent(component);
            (component as IServiceContributor)?.RegisterServices(registry);
        }

        registry.RegisterService<IThemeRegistry, RecordingThemeManager>();
        registry.RegisterService<IThemeManager, RecordingThemeManager>();
        registry.RegisterTransient<EnvironmentFormViewModel>();
        var kernel = registry.BuildDependencyGraph();
        new ThemingComponent().RegisterSettings(kernel.Resolve<ISettingsRegistry>());
        manager.RegisterContributionPoints(kernel);
        return kernel;
    }

    [Fact]
    public void TheChosenThemeAndStartUpModeAreSavedAndTheThemeIsAppliedAgainAfterARestart()
    {
        using var home = new TemporaryHome();
        var kernel = Start();
        var themes = (RecordingThemeManager)kernel.Resolve<IThemeManager>();
        // No theme was chosen yet and the system theme is not registered, so nothing applies.
        Assert.Null(themes.GetCurrentTheme());

        var page = kernel.Resolve<EnvironmentFormViewModel>();
        Assert.Equal(["Light", "Dark"], page.Themes.Select(t => t.Name));
        Assert.Equal(OnStartUpBehavior.StartWindow, page.StartUpBehavior.SelectedItem!.Value);
        Assert.Equal(["Start Window", "Most Recent Solution", "Empty environment"], page.StartUpBehavior.Items.Select(i => i.Description));

        page.SelectedTheme = page.Themes.Single(t => t.Id == "Pit.Studio.Dark");
        page.StartUpBehavior.SelectedItem = page.StartUpBehavior.Items.Single(i => i.Value == OnStartUpBehavior.MostRecentSolution);
        page.Save();

        Assert.Equal(["Pit.Studio.Dark"], themes.Applied);
        Assert.Equal("Pit.Studio.Dark", themes.GetCurrentTheme()!.Id);
        // The start routine reads the mode by name.
        Assert.Equal("MostRecentSolution", kernel.Resolve<ISettingsProvider>().LoadSetting<string>("OnStartUp.StartUpMode"));

        // After a restart the saved theme is applied as soon as it is registered.
        var restarted = Start();
        var restartedThemes = (RecordingThemeManager)restarted.Resolve<IThemeManager>();
        Assert.Equal(["Pit.Studio.Dark"], restartedThemes.Applied);
        var reopened = restarted.Resolve<EnvironmentFormViewModel>();
        Assert.Equal("Pit.Studio.Dark", reopened.SelectedTheme!.Id);
        Assert.Equal(OnStartUpBehavior.MostRecentSolution, reopened.StartUpBehavior.SelectedItem!.Value);
    }
}
