/*
 * Plugs the start window into the host. It registers a command bound to Ctrl+Shift+H that shows
 * the window, a File menu entry that invokes that command, and the services the start window
 * needs. The IStartRoutine passed to Initialize is kept for the command handler.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Start.Resources.Translations;

namespace solroFen.Studio.Core.Start
{
    public class StartComponent : IComponent, ICommandContributor, IMenuContributor, IServiceContributor
    {
        private IStartRoutine? _startRoutine;

        public string Name => "Pit.Studio.Start";

        public void Initialize(IStartRoutine startup)
        {
            _startRoutine = startup;
        }

        public void RegisterCommands(ICommandRegistry registry)
        {
            registry.RegisterCommand(
                "Pit.Studio.ShowStartWindow",
                new Command(ShowStartWindow),
                "Ctrl+Shift+H");
        }

        private async void ShowStartWindow()
        {
            // Until Initialize has supplied a routine, the command does nothing.
            if (_startRoutine is null)
            {
                return;
            }
                
            await _startRoutine.ShowStartWindowAsync();
        }

        public void UnregisterCommands(ICommandRegistry registry)
        {
            // This id must match the one used in RegisterCommands, or the registration is not
            // removed.
            registry.UnregisterCommand("Pit.Studio.ShowStartWindow");
        }

        public void RegisterMenus(IMenuRegistry registry)
        {
            // The menu entry refers to the command by the same id string registered in
            // RegisterCommands, so the two ids must stay in step.
            registry.RegisterMenu(
                "Pit.Studio.File.StartWindow",
                Translations.MenuStartWindow,
                "Pit.Studio.ShowStartWindow",
                "Pit.Studio.File",
                "StartIcon",
                "0_NewOpen",
                20);
        }

        public void UnregisterMenus(IMenuRegistry registry)
        {
            registry.UnregisterMenu("Pit.Studio.File.StartWindow");
        }

        public void RegisterServices(IServiceRegistry registry)
        {
            registry.RegisterService<IStartRoutine, StartRoutine>();
            // The wizard view model is registered as transient, and StartRoutine resolves a new
            // one each time it builds the window.
            registry.RegisterTransient<StartWizardViewModel>();
        }
    }
}
