namespace solroFen.Studio.Core.Contract.Presentation
{
	/// <summary>
	/// Interface that helps presenting windows in the application.
	/// </summary>
	public interface IWindowPresenter
	{
		/// <summary>
		/// Shows a window identified by an id.
		/// </summary>
		/// <param name="id">The id that identifies the window.</param>
		void ShowWindow(string id);
	}
}
