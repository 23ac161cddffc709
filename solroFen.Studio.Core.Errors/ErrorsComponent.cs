/*
 * Plugs the issues panel into the host. It registers a View menu entry whose command id points at
 * a command that asks the window presenter to show the window under the same id the window is
 * registered with. The window and its view model are registered as transient services. Three
 * severity toggle settings are declared, each defaulting to true. Each Register method has an
 * Unregister counterpart that removes the same ids.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Errors.Properties;

namespace solroFen.Studio.Core.Errors
{
    // Kompositionsklasse für Core.Errors
    public class ErrorsComponent : IComponent, IMenuContributor, ICommandContributor, IWindowContributor, IServiceContributor, ISettingsContributor
    {
        /// <summary>
        /// Only set by Initialize. Until then the show command does nothing, because of the
        /// null-conditional call.
        /// </summary>
        private IWindowPresenter? _windowPresenter;

        /// <summary>
        /// Uses the namespace name, or an empty string when Type.Namespace is null.
        /// </summary>
        public string Name => typeof(ErrorsComponent).Namespace ?? string.Empty;

        public void Initialize(IWindowPresenter windowManager)
        {
            _windowPresenter = windowManager;
        }

        public void RegisterMenus(IMenuRegistry registry)
        {
            registry.RegisterMenu(
                id: "Pit.Studio.View.ErrorWindow",
                title: Translations.ErrorWindowAccessText,
                commandId: "Pit.Studio.ShowErrorWindow",
                parentId: "Pit.Studio.View",
                icon: "ErrorsIcon",
                group: "4_OtherWindows",
                priority: 0);
        }

        public void UnregisterMenus(IMenuRegistry registry)
        {
            registry.UnregisterMenu("Pit.Studio.View.ErrorWindow");
        }

        public void RegisterWindows(IWindowRegistry registry)
        {
            registry.RegisterWindow<ErrorWindow>("Pit.Studio.ErrorWindow");
        }

        public void UnregisterWindows(IWindowRegistry registry)
        {
            registry.UnregisterWindow("Pit.Studio.ErrorWindow");
        }

        public void RegisterCommands(ICommandRegistry registry)
        {
            registry.RegisterCommand(
                "Pit.Studio.ShowErrorWindow",
                new Command(OnShowErrorWindow)
            );
        }

        public void UnregisterCommands(ICommandRegistry registry)
        {
            registry.UnregisterCommand("Pit.Studio.ShowErrorWindow");
        }

        private void OnShowErrorWindow()
        {
            _windowPresenter?.ShowWindow("Pit.Studio.ErrorWindow");
        }

        public void RegisterServices(IServiceRegistry registry)
        {
            registry.RegisterTransient<ErrorWindow>();
            // With transient registration each resolution builds a new view model, and each
            // instance subscribes to the broker in its constructor.
            registry.RegisterTransient<ErrorWindowViewModel>();
        }

        public void RegisterSettings(ISettingsRegistry registry)
        {
            // These keys must match the ones ErrorWindowViewModel loads and saves.
            registry.RegisterSetting("Errors.ShowErrors", true);
            registry.RegisterSetting("Errors.ShowWarnings", true);
            registry.RegisterSetting("Errors.ShowSuggestions", true);
        }

        public void UnregisterSettings(ISettingsRegistry registry)
        {
            registry.UnregisterSettings("Errors.ShowErrors");
            registry.UnregisterSettings("Errors.ShowWarnings");
            registry.UnregisterSettings("Errors.ShowSuggestions");
        }
    }
}
