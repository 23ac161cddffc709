namespace solroFen.Studio.Core.Contract.Documents
{
	/// <summary>
	/// A menu entry that creates a new document by running the command registered under the id.
	/// </summary>
	public class DocumentCreationMenuEntry(string commandId, string title)
	{
		public string CommandId { get; } = commandId;

		public string Title { get; } = title;
	}
}
