using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Contract.Selection
{
	/// <summary>
	/// An element whose properties the property explorer shows.
	/// </summary>
	public interface IInspectable
	{
		/// <summary>
		/// Gets the entity behind the element.
		/// </summary>
		Entity Entity { get; }

		string Name { get; }

		/// <summary>
		/// Gets the display name of the kind of the element.
		/// </summary>
		string TypeName { get; }

		string Icon { get; }

		/// <summary>
		/// Gets the properties built by the last <see cref="BuildProperties"/> call.
		/// </summary>
		PropertyDefinition[] Properties { get; }

		/// <summary>
		/// Gets a value indicating whether the name can be changed; true unless an element says
		/// otherwise.
		/// </summary>
		bool CanBeRenamed => true;

		/// <summary>
		/// Gets a value indicating whether the element can be deleted; true unless an element says
		/// otherwise.
		/// </summary>
		bool CanBeDeleted => true;

		/// <summary>
		/// Gets a value indicating whether the name is a translatable text; false unless an
		/// element says otherwise.
		/// </summary>
		bool CanBeTranslated => false;

		/// <summary>
		/// Builds the property definitions anew.
		/// </summary>
		void BuildProperties();
	}
}
