/*
 * Plugs the toolbox into the host through its contributor interfaces. It registers the control,
 * its view model and the item tracker as services, a command that shows the toolbox window, a menu
 * entry that invokes that command, and the window itself. Command, menu and window are keyed by id
 * strings, so each Unregister call must pass the id its Register call used.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Toolbox.Properties;

namespace solroFen.Studio.Core.Toolbox
{
	public class ToolboxComponent : IComponent, IServiceContributor, ICommandContributor, IMenuContributor, IWindowContributor
	{
		private IWindowPresenter _windowPresenter;
		public string Name => "Pit.Studio.Toolbox";

		/// <summary>
		/// Stores the presenter that ShowToolbox uses; until this runs, the command does nothing
		/// because of the null-conditional call.
		/// </summary>
		public void Initialize(IWindowPresenter windowPrenseter)
		{
			_windowPresenter = windowPrenseter;
		}

		public void RegisterServices(IServiceRegistry registry)
		{
			// Fully qualified to name the control rather than the settings class of the same name
			// in the Properties namespace.
			registry.RegisterTransient<global::solroFen.Studio.Core.Toolbox.Toolbox>();
			registry.RegisterTransient<ToolboxViewModel>();
			registry.RegisterService<ToolboxItemTracker>();
		}

		public void RegisterCommands(ICommandRegistry registry)
		{
			registry.RegisterCommand("Pit.Studio.ShowToolbox", new Command(ShowToolbox), null);
		}

		public void UnregisterCommands(ICommandRegistry registry)
		{
			registry.UnregisterCommand("Pit.Studio.ShowToolbox");
		}

		private void ShowToolbox()
		{
			_windowPresenter?.ShowWindow("Pit.Studio.Toolbox");
		}

		public void RegisterMenus(IMenuRegistry registry)
		{
			// Links the menu entry to the show command through that command's id.
			registry.RegisterMenu("Pit.Studio.View.Toolbox", Translations.ToolboxAccessText, "Pit.Studio.ShowToolbox", "Pit.Studio.View", "ToolboxIcon", "4_OtherWindows");
		}

		public void UnregisterMenus(IMenuRegistry registry)
		{
			registry.UnregisterMenu("Pit.Studio.View.Toolbox");
		}

		public void RegisterWindows(IWindowRegistry registry)
		{
			registry.RegisterWindow<Toolbox>("Pit.Studio.Toolbox");
		}

		public void UnregisterWindows(IWindowRegistry registry)
		{
			registry.UnregisterWindow("Pit.Studio.Toolbox");
		}
	}
}
