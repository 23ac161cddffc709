namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// Whether a UNC path could be reached, and the Windows error when it could not.
	/// </summary>
	public class UncConnectionResult
	{
		public UncConnectionResult(bool success, UncConnectionError error = UncConnectionError.NoError)
		{
			Success = success;
			Error = error;
		}

		public bool Success { get; }

		public UncConnectionError Error { get; }
	}
}
