/*
 * Describes a theme with a fixed id, a translated display name and a colors resource URI.
 */
using System;
using solroFen.Studio.Core.Contract.ExtensionPoints;

namespace solroFen.Studio.Core.DarkTheme
{
    public class DarkTheme : Theme
    {
        public override string Id => "Pit.Studio.Dark";
        public override string Name => Resources.Translations.Dark;

        /// <summary>
        /// Relative URI to Colors.xaml inside the component named after this namespace.
        /// </summary>
        public override Uri Uri => new Uri(typeof(DarkTheme).Namespace + ";component/Colors.xaml", UriKind.Relative);
    }
}
