namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// Defines a system that logs contents to text files.
	/// </summary>
	public interface IFileLogger
	{
		/// <summary>
		/// Opens the log file.
		/// </summary>
		void OpenLogFile();
	}
}
