/*
 * Picks a color resource dictionary that follows the Windows light or dark app setting stored
 * under the current user's registry. Every read of Uri checks the registry again, so the result
 * matches the setting at that moment. The constructor subscribes to user preference changes and
 * reloads this theme by Id through the theme manager.
 */
using Microsoft.Win32;
using System;
using solroFen.Studio.Core.Contract.ExtensionPoints;

namespace solroFen.Studio.Core.SystemTheme
{
    public class SystemTheme : Theme
    {
        private enum WindowsTheme
        {
            Light,
            Dark
        }

        private const string _registryKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";
        private const string _registryValueName = @"AppsUseLightTheme";

        public override string Id => "Pit.Studio.System";

        public override string Name => Resources.Translations.UseSystemSetting;

        public override Uri Uri 
        {
            get
            {
                if (GetWindowsTheme() == WindowsTheme.Light) 
                    return new Uri("/solroFen.Studio.Core.LightTheme;component/Colors.xaml", UriKind.Relative);

                return new Uri("/solroFen.Studio.Core.DarkTheme;component/Colors.xaml", UriKind.Relative);
            }
        }

        public SystemTheme() 
        {
            SystemEvents.UserPreferenceChanged += this.SystemEvents_UserPreferenceChanged; 
        }

        private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            var themeManager = Contract.WPFHelper.Kernel?.Resolve<Contract.Theming.IThemeManager>();

            if (themeManager == null)
                return;

            // Reference comparison, so a reload happens only while this exact instance is the
            // active theme and any other selected theme is left alone.
            if (themeManager.GetCurrentTheme() != this)
                return;

            if(e.Category == UserPreferenceCategory.Color || e.Category == UserPreferenceCategory.General)
                themeManager.LoadTheme(Id);

        }

        private static WindowsTheme GetWindowsTheme()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(_registryKeyPath))
            {
                object? registryValueObject = key?.GetValue(_registryValueName);
                // A missing key, a missing value or a non-integer value all fall back to Light.
                if (registryValueObject is not int registryValue)
                    return WindowsTheme.Light;

                // Any positive value gives Light; zero or a negative value gives Dark.
                return registryValue > 0 ? WindowsTheme.Light : WindowsTheme.Dark;
            }
        }
    }   
}
