namespace solroFen.Studio.Core.Contract.Messages
{
	/// <summary>
	/// Sent when a document has been closed; Document is the data context of its view.
	/// </summary>
	public class DocumentClosedMessage(object? document)
	{
		public object? Document { get; } = document;
	}
}
