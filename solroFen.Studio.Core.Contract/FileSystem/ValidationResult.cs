namespace solroFen.Studio.Core.Contract.FileSystem
{
	/// <summary>
	/// The outcome of a file system check; ErrorContent holds the message shown when the check
	/// failed.
	/// </summary>
	public class ValidationResult
	{
		public static ValidationResult ValidResult { get; } = new(true, null);

		public ValidationResult(bool isValid, object? errorContent)
		{
			IsValid = isValid;
			ErrorContent = errorContent;
		}

		public bool IsValid { get; }

		public object? ErrorContent { get; }
	}
}
