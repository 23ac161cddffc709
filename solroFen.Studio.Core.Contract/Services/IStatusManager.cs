namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// The status bar of the main window.
	/// </summary>
	public interface IStatusManager
	{
	}
}
