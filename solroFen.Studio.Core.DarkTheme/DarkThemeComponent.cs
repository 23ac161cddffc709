/*
 * Adds the dark theme to a theme registry and later removes it, in both cases keyed by the theme's
 * id.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;

namespace solroFen.Studio.Core.DarkTheme
{
    public class DarkThemeComponent : IComponent, IThemeContributor
    {
        public string Name => typeof(DarkThemeComponent).Namespace ?? string.Empty;

        public void RegisterThemes(IThemeRegistry registry)
        {
            DarkTheme theme = new DarkTheme();
            registry.RegisterTheme(theme.Id, theme);
        }

        public void UnregisterThemes(IThemeRegistry registry)
        {
            // A fresh instance is enough here because unregistering uses only the id, which is the
            // same constant for every instance.
            DarkTheme theme = new DarkTheme();
            registry.UnregisterTheme(theme.Id);
        }
    }
}
