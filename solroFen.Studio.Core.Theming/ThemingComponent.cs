/*
 * Plugs theming into the host. It registers the theme services, the Environment options form with
 * its view model, and the two settings that the form and ThemeManager read, each with a default.
 * The unregister methods remove the options page and the settings by the same id and keys used to
 * register them.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Theming;
using solroFen.Studio.Core.Theming.EnvironmentSettings;
using solroFen.Studio.Core.Theming.Resources;

namespace solroFen.Studio.Core.Theming;

/// <summary>
/// Provides the theme registry and manager, and the Environment page of the options with its
/// settings.
/// </summary>
public class ThemingComponent : IComponent, IServiceContributor, IOptionsContributor, ISettingsContributor
{
    public string Name => typeof(ThemingComponent).Namespace ?? string.Empty;

    public void RegisterServices(IServiceRegistry registry)
    {
        // Both contracts resolve to the same manager.
        registry.RegisterService<IThemeRegistry, ThemeManager>();
        registry.RegisterService<IThemeManager, ThemeManager>();
        // Transient, so each resolve gets a new form and view model, whose constructor rereads the
        // current theme and settings.
        registry.RegisterTransient<EnvironmentForm>();
        registry.RegisterTransient<EnvironmentFormViewModel>();
    }

    public void RegisterOptions(IOptionsRegistry registry)
    {
        // The first page of the options.
        registry.RegisterOptionsForm<EnvironmentForm>("Pit.Studio.Environment", Translations.Environment, 1000);
    }

    public void UnregisterOptions(IOptionsRegistry registry)
    {
        // This id must match the one passed to RegisterOptionsForm, or the page stays registered.
        registry.UnregisterOptionsForm("Pit.Studio.Environment");
    }

    public void RegisterSettings(ISettingsRegistry registry)
    {
        // These defaults agree with the code's own fallbacks: StartWindow by name for the start-up
        // mode, and DefaultThemeId for the theme.
        registry.RegisterSetting(EnvironmentFormViewModel.StartUpModeSettingKey, nameof(OnStartUpBehavior.StartWindow));
        registry.RegisterSetting(ThemeManager.ThemeSettingKey, ThemeManager.DefaultThemeId);
    }

    public void UnregisterSettings(ISettingsRegistry registry)
    {
        registry.UnregisterSettings(EnvironmentFormViewModel.StartUpModeSettingKey);
        registry.UnregisterSettings(ThemeManager.ThemeSettingKey);
    }
}
