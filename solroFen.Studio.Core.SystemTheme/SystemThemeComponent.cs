using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;

namespace solroFen.Studio.Core.SystemTheme
{
    /// <summary>
    /// Represents a component that provides support for themes
    /// based on user interface style set by a user in Windows.
    /// </summary>
    public class SystemThemeComponent : IComponent, IThemeContributor
    {
        public string Name => "Pit.Studio.SystemTheme";

        /// <summary>
        /// Registers all themes based on user interface style.
        /// </summary>
        /// <param name="registry">Registry with themes.</param>
        public void RegisterThemes(IThemeRegistry registry)
        {
            // Keep this identifier equal to SystemTheme.Id, which the theme reloads itself by.
            registry.RegisterTheme("Pit.Studio.System", new SystemTheme());
        }

        /// <summary>
        /// Unregister all themes based on user interface style.
        /// </summary>
        /// <param name="registry">Registry with themes.</param>
        public void UnregisterThemes(IThemeRegistry registry)
        {
            // Must match the identifier used in RegisterThemes, or the theme stays registered.
            registry.UnregisterTheme("Pit.Studio.System");
        }
    }
}
