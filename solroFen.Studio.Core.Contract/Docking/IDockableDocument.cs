using solroFen.Studio.Core.Entities;
using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Docking
{
	/// <summary>
	/// The view model of a document shown by the docking manager.
	/// </summary>
	public interface IDockableDocument
	{
		Document Document { get; }

		/// <summary>
		/// Gets the command that closes the document; it may refuse.
		/// </summary>
		ICommand CloseCommand { get; }

		/// <summary>
		/// Called whenever the document becomes, or stays, the active one.
		/// </summary>
		void Activated();
	}
}
