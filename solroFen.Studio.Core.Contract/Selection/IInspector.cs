using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Selection
{
	/// <summary>
	/// Allows to inspect <see cref="IInspectable"/> instances.
	/// </summary>
	public interface IInspector : INotifyPropertyChanged
	{
		/// <summary>
		/// Gets a value indicating whether the selected item can be renamed.
		/// </summary>
		bool CanRename { get; }

		/// <summary>
		/// Renames an <see cref="IInspectable"/>.
		/// </summary>
		/// <param name="element">The inspectable object to rename.</param>
		/// <param name="newName">The new name.</param>
		void Rename(IInspectable element, string newName);

		/// <summary>
		/// Gets the delete text.
		/// </summary>
		string DeleteText { get; }

		/// <summary>
		/// Gets a command that deletes the selection.
		/// </summary>
		ICommand DeleteCommand { get; }

		/// <summary>
		/// Sets a common value on the entities being displayed by the inspector. Different to <see cref="BeginSettingValues"/> and <see cref="EndSettingValues"/>,
		/// this method has no support of value batching, that is being able to set all the modifications done between a Bind() call and the last Unbind() call
		/// as one only value, thus allowing to create a single undo of, for example, multiple property value changes.
		/// </summary>
		/// <param name="elements">The elements to set the values on.</param>
		/// <param name="propertyPath">The path of the property to set the value on.</param>
		/// <param name="value">The value to set on the object.</param>
		void SetValues(IEnumerable<object> elements, string propertyPath, object value);

		/// <summary>
		/// Starts setting values, this is, begins a batch of value setting for all the values modified by the user.
		/// </summary>
		void BeginSettingValues();

		/// <summary>
		/// Ends setting values, this is, ends a batch of value setting for all the values modified by the last BeginSetValues() call.
		/// </summary>
		void EndSettingValues();
	}
}
