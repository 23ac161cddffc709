using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Theming;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace solroFen.Studio.Core.Theming;

/// <summary>
/// Keeps the registered themes and applies one by merging its resource dictionary into the
/// application resources, in place of the one applied before. The theme saved in the settings
/// (or the system theme when none was chosen) is applied as soon as it is registered.
/// </summary>
public class ThemeManager : IThemeRegistry, IThemeManager
{
    /// <summary>
    /// The setting that holds the id of the chosen theme.
    /// </summary>
    public const string ThemeSettingKey = "Environment.ColorTheme";

    public const string DefaultThemeId = "Pit.Studio.System";

    private readonly ISettingsProvider _settingsProvider;
    private readonly List<KeyValuePair<string, Theme>> _themes = [];
    private Theme? _currentTheme;
    private ResourceDictionary? _appliedResources;

    public ThemeManager(ISettingsProvider settingsProvider)
    {
        _settingsProvider = settingsProvider;
    }

    public void RegisterTheme(string id, Theme theme)
    {
        // A repeated id replaces the theme registered before under it.
        _themes.RemoveAll(t => t.Key == id);
        _themes.Add(new KeyValuePair<string, Theme>(id, theme));

        if (_currentTheme is null && id == (_settingsProvider.LoadSetting<string>(ThemeSettingKey) ?? DefaultThemeId))
        {
            LoadTheme(id);
        }
    }

    public void UnregisterTheme(string id)
    {
        _themes.RemoveAll(t => t.Key == id);
    }

    public Theme? GetCurrentTheme() => _currentTheme;

    public IEnumerable<Theme> GetThemes() => _themes.Select(t => t.Value).ToList();

    /// <summary>
    /// An unknown id changes nothing. Loading the current theme again reads its dictionary anew,
    /// which lets the system theme follow a change of the Windows setting.
    /// </summary>
    public void LoadTheme(string id)
    {
        var theme = _themes.FirstOrDefault(t => t.Key == id).Value;
        if (theme is null)
        {
            return;
        }

        _currentTheme = theme;
        ApplyResources(theme);
    }

    /// <summary>
    /// Replaces the dictionary of the theme applied before with the one of this theme.
    /// </summary>
    protected virtual void ApplyResources(Theme theme)
    {
        var application = Application.Current;
        if (application is null)
        {
            return;
        }

        // Windows raises preference changes on its own thread.
        application.Dispatcher.Invoke(() =>
        {
            var dictionary = new ResourceDictionary { Source = theme.Uri };
            if (_appliedResources is not null)
            {
                application.Resources.MergedDictionaries.Remove(_appliedResources);
            }

            application.Resources.MergedDictionaries.Add(dictionary);
            _appliedResources = dictionary;
        });
    }
}
