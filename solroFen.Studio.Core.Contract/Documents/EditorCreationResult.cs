using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Contract.Documents
{
	/// <summary>
	/// A created editor (Model) and the view that shows it.
	/// </summary>
	public class EditorCreationResult(object view, Editor model)
	{
		public object View { get; } = view;

		public Editor Model { get; } = model;
	}
}
