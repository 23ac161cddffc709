namespace solroFen.Studio.Core.Contract.Context
{
	/// <summary>
	/// The state of the docking panels.
	/// </summary>
	public class DockingContext : ObservableObject
	{
		private PanelType? _activePanelType;
		private string? _activePanel;
		private int _documentCount;

		/// <summary>
		/// Null when no panel is active, or when the active one is neither a window nor a document.
		/// </summary>
		public PanelType? ActivePanelType
		{
			get => _activePanelType;
			set => SetProperty(ref _activePanelType, value);
		}

		/// <summary>
		/// Gets or sets the id of the active window, or of the editor manager of the active editor.
		/// </summary>
		public string? ActivePanel
		{
			get => _activePanel;
			set => SetProperty(ref _activePanel, value);
		}

		public int DocumentCount
		{
			get => _documentCount;
			set => SetProperty(ref _documentCount, value);
		}
	}
}
