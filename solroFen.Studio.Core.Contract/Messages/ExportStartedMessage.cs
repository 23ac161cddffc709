namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent when an export starts.
	/// </summary>
	public class ExportStartedMessage
	{
	}
}
