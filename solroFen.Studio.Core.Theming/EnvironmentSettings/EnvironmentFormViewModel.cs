/*
 * Backs the Environment options page. When constructed, it reads the theme list, the current theme
 * and the stored start-up mode. The view then changes SelectedTheme and the StartUpBehavior
 * selection. Save writes both back: the start-up mode by enum name, and the theme by id under
 * ThemeManager's setting key. The theme is loaded again only when it differs from the current one.
 * Nothing is written before Save is called.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Theming;
using solroFen.Studio.Core.Theming.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Core.Theming.EnvironmentSettings;

/// <summary>
/// The Environment page of the options: the colour theme and what the studio shows at start-up.
/// Save stores both choices and applies the theme.
/// </summary>
public class EnvironmentFormViewModel : ObservableObject, IOptionsManager
{
    /// <summary>
    /// The setting the start routine reads.
    /// </summary>
    public const string StartUpModeSettingKey = "OnStartUp.StartUpMode";

    private readonly IThemeManager _themeManager;
    private readonly ISettingsProvider _settingsProvider;
    private Theme? _selectedTheme;

    public EnvironmentFormViewModel(IThemeManager themeManager, ISettingsProvider settingsProvider)
    {
        _themeManager = themeManager;
        _settingsProvider = settingsProvider;

        Themes = themeManager.GetThemes().ToList();
        // With no current theme, the first registered theme is preselected. With no themes at all,
        // the selection is null and Save skips the theme part.
        _selectedTheme = themeManager.GetCurrentTheme() ?? Themes.FirstOrDefault();

        StartUpBehavior = new EnumViewModel<OnStartUpBehavior>(CreateStartUpBehavior);
        // A missing or unknown value shows the start window, as the start routine does.
        if (!Enum.TryParse(settingsProvider.LoadSetting<string>(StartUpModeSettingKey) ?? nameof(OnStartUpBehavior.StartWindow), out OnStartUpBehavior startUpMode))
        {
            startUpMode = OnStartUpBehavior.StartWindow;
        }

        // If no item carries the parsed value, SelectedItem stays null and Save leaves the stored
        // start-up mode as it is.
        StartUpBehavior.SelectedItem = StartUpBehavior.Items.FirstOrDefault(i => i.Value == startUpMode);
    }

    public IReadOnlyList<Theme> Themes { get; }

    public Theme? SelectedTheme
    {
        get => _selectedTheme;
        set => SetProperty(ref _selectedTheme, value);
    }

    public EnumViewModel<OnStartUpBehavior> StartUpBehavior { get; }

    public void Save()
    {
        if (StartUpBehavior.SelectedItem is { } startUpBehavior)
        {
            // Stored by name, for example "MostRecentSolution", which the constructor parses back
            // with Enum.TryParse.
            _settingsProvider.SaveSetting(StartUpModeSettingKey, startUpBehavior.Value.ToString());
        }

        if (SelectedTheme is { } theme)
        {
            _settingsProvider.SaveSetting(ThemeManager.ThemeSettingKey, theme.Id);
            // The setting is saved either way, but an unchanged theme is not loaded again, so its
            // resources are not replaced.
            if (_themeManager.GetCurrentTheme() != theme)
            {
                _themeManager.LoadTheme(theme.Id);
            }
        }
    }

    /// <summary>
    /// Any value other than StartWindow and MostRecentSolution, NoSolution included, is described
    /// as the empty environment.
    /// </summary>
    private static EnumItem<OnStartUpBehavior> CreateStartUpBehavior(OnStartUpBehavior value) => new()
    {
        Value = value,
        Description = value switch
        {
            OnStartUpBehavior.StartWindow => Translations.StartWindow,
            OnStartUpBehavior.MostRecentSolution => Translations.MostRecentSolution,
            _ => Translations.EmptyEnvironment,
        },
    };
}
