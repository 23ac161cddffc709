namespace solroFen.Studio.Core.Contract.Context
{
	/// <summary>
	/// The kind of the active docking panel.
	/// </summary>
	public enum PanelType
	{
		/// <summary>
		/// A tool window.
		/// </summary>
		Window,

		/// <summary>
		/// A document, such as an editor.
		/// </summary>
		Document,
	}
}
