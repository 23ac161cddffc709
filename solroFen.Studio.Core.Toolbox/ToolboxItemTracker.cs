/*
 * Tracks the toolbox item provider of the active editor and reports changes through its Provider
 * property. It listens to the docking manager for ActiveEditor changes and moves its subscription
 * from the old provider to the new one. It also raises a Provider change when the current provider
 * reports new ToolboxItems, so listeners rebuild on either kind of event.
 */
using System.ComponentModel;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Toolbox
{
	public class ToolboxItemTracker : ObservableObject
	{
		private IToolboxItemProvider _provider;
		private readonly IDockingManager _dockingManager;

		public IToolboxItemProvider Provider
		{
			get => _provider;
			private set => SetProperty(ref _provider, value);
		}

		public ToolboxItemTracker(IDockingManager dockingManager)
		{
			_dockingManager = dockingManager;
			// Attaching right away picks up the provider of an editor that is already active when
			// the tracker is built.
			AttachToDockingManager();
		}

		private void AttachToDockingManager() {
			_dockingManager.PropertyChanged += OnActiveEditorChanged;
			AttachToActiveEditor();
		}

		private void OnActiveEditorChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == nameof(IDockingManager.ActiveEditor)) {
				AttachToActiveEditor();
			}
		}

		private void AttachToActiveEditor() {
			// Unsubscribing from the previous provider first stops an editor that is no longer
			// active from triggering rebuilds.
			if (Provider != null) {
				Provider.PropertyChanged -= OnToolboxItemsChanged;
			}

			Provider = GetProviderFromActiveEditor();

			if (Provider != null) {
				Provider.PropertyChanged += OnToolboxItemsChanged;
			}
		}

		/// <summary>
		/// The editor itself may supply items, and otherwise its DataContext is tried. The result
		/// is null when no editor is active or neither one implements the interface.
		/// </summary>
		private IToolboxItemProvider GetProviderFromActiveEditor() {
			if (_dockingManager.ActiveEditor is IToolboxItemProvider direct)
				return direct;

			if (_dockingManager.ActiveEditor?.DataContext is IToolboxItemProvider viaContext)
				return viaContext;

			return null;
		}

		private void OnToolboxItemsChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == nameof(IToolboxItemProvider.ToolboxItems)) {
				// The Provider reference is unchanged here, so the change is raised by name to
				// make listeners reload the item list.
				RaisePropertyChanged(nameof(Provider));
			}
		}
	}
}
