namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent once the application has built its kernel and started.
	/// </summary>
	public class ApplicationStartedMessage
	{
	}
}
