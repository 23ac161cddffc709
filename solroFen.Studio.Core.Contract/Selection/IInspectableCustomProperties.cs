using solroFen.Studio.Core.Entities;
using System.Collections.ObjectModel;

namespace solroFen.Studio.Core.Contract.Selection
{
	/// <summary>
	/// Interface that identifies an object that supports inspectable values.
	/// </summary>
	public interface IInspectableCustomProperties : IInspectable
	{
		/// <summary>
		/// Gets a value indicating whether the object supports custom properties.
		/// </summary>
		bool SupportsCustomProperties { get; }

		/// <summary>
		/// An observable collection, so bound views follow additions and removals.
		/// </summary>
		ObservableCollection<CustomProperty> CustomProperties { get; }
	}
}
