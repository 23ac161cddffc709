namespace solroFen.Studio.Core.Contract.Docking
{
	/// <summary>
	/// The view model of a tool window shown by the docking manager.
	/// </summary>
	public interface IDockableWindow
	{
		/// <summary>
		/// Gets the id the window is registered under; it also names the window in the layout.
		/// </summary>
		string Id { get; }

		string Title { get; }
	}
}
