using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.Contract.Workflow
{
	/// <summary>
	/// Defines an object that can manage custom properties.
	/// </summary>
	public interface ICustomPropertyManager
	{
		/// <summary>
		/// Adds a custom property to a <see cref="WorkflowItem"/>.
		/// </summary>
		/// <param name="item">The item to add the custom property to.</param>
		/// <param name="property">The custom property.</param>
		void AddCustomProperty(WorkflowItem item, CustomProperty property);

		/// <summary>
		/// Removes a custom property from a <see cref="WorkflowItem"/>.
		/// </summary>
		/// <param name="item">The item to remove the property from.</param>
		/// <param name="property">The custom property to remove.</param>
		void RemoveCustomProperty(WorkflowItem item, CustomProperty property);
	}
}
