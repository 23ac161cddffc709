using solroFen.Studio.Core.Entities;
using System.Collections.Generic;
using System.ComponentModel;

namespace solroFen.Studio.Core.Contract.Selection
{
	/// <summary>
	/// A selector allows to manage a common selection in the whole application.
	/// The graphical user interface can expose the selected items so that extensions
	/// are able to know which items are currently selected, or add more items to it.
	/// </summary>
	public interface ISelector : INotifyPropertyChanged
	{
		/// <summary>
		/// Gets the selected elements.
		/// </summary>
		IEnumerable<IInspectable> SelectedElements { get; }

		/// <summary>
		/// Gets the inspector being used by the selected element, if any.
		/// </summary>
		IInspector Inspector { get; }

		/// <summary>
		/// Presents <see cref="Entity"/> instances using their inspectors.
		/// </summary>
		/// <param name="target">Target to present.</param>
		void Present(Entity target);
	}
}
