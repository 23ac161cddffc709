using solroFen.Studio.Core.Entities.Workflow;
using System.Collections.Generic;
using System.Drawing;

namespace solroFen.Studio.Core.Contract.Workflow
{
	/// <summary>
	/// Defines an object that can modify workflow items.
	/// </summary>
	public interface IWorkflowItemModifier
	{
		/// <summary>
		/// Modifies the value of a <see cref="WorkflowItem"/>, setting a property
		/// to a new value.
		/// </summary>
		/// <param name="workflowItem">The item to modify.</param>
		/// <param name="propertyName">The property to modify.</param>
		/// <param name="newValue">The new value of the property.</param>
		void SetValue(WorkflowItem workflowItem, string propertyName, object newValue);

		/// <summary>
		/// Renames a <see cref="WorkflowItem"/>.
		/// </summary>
		/// <param name="workflowItem">The item to rename.</param>
		/// <param name="newName">The new name.</param>
		void Rename(WorkflowItem workflowItem, string newName);

		/// <summary>
		/// Moves items to the specified positions.
		/// </summary>
		/// <param name="moves">The items to move, each with its target position.</param>
		void MoveRange(IEnumerable<(WorkflowItem Item, Point Position)> moves);

		/// <summary>
		/// Resizes an item.
		/// </summary>
		/// <param name="item">The item to resize.</param>
		/// <param name="position">The new position.</param>
		/// <param name="size">The new size.</param>
		void Resize(WorkflowItem item, Point position, Size size);
	}
}
