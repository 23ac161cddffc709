namespace solroFen.Studio.Core.Contract.Presentation
{
	/// <summary>
	/// Interface that gives access to shell commands of the graphical user interface.
	/// </summary>
	public interface IShell
	{
		/// <summary>
		/// Shows the main window.
		/// </summary>
		void ShowMainWindow();

		/// <summary>
		/// Saves the main window placement.
		/// </summary>
		void SaveMainWindowPlacement();
	}
}
