using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Workflow;
using System.Collections.Generic;
using System.Drawing;

namespace solroFen.Studio.Core.Contract.Workflow
{
	/// <summary>
	/// Base interface for managing workflow items. Contains methods that
	/// are only being used by backend processes, and aren't useful in any way for
	/// <see cref="Commands.ICommand"/> classes.
	/// </summary>
	public interface IWorkflowItemBaseManager
	{
		/// <summary>
		/// Adds a <see cref="WorkflowItem"/> to a specified parent.
		/// </summary>
		/// <param name="item">The item to add.</param>
		/// <param name="parent">The parent node to be added to.</param>
		/// <param name="position">The position where the item will be added to.</param>
		void AddItem(WorkflowItem item, WorkflowItem parent, Point position);

		/// <summary>
		/// Renames a <see cref="WorkflowItem"/>.
		/// </summary>
		/// <param name="workflowItem">The item to rename.</param>
		/// <param name="newName">The new name.</param>
		void Rename(WorkflowItem workflowItem, string newName);

		/// <summary>
		/// Moves an item to a specified position.
		/// </summary>
		/// <param name="moves">The items to move.</param>
		void MoveRange(IEnumerable<(WorkflowItem Item, Point Position)> moves);

		/// <summary>
		/// Resizes an item.
		/// </summary>
		/// <param name="item">The item to resize.</param>
		/// <param name="position">The new position.</param>
		/// <param name="size">The new size.</param>
		void Resize(WorkflowItem item, Point position, Size size);

		/// <summary>
		/// Sets a common value on the items being displayed by the inspector. Different to <see cref="BeginSettingValues"/> and <see cref="EndSettingValues"/>,
		/// this method has no support of value batching, that is being able to set all the modifications done between a Bind() call and the last Unbind() call
		/// as one only value, thus allowing to create a single undo of, for example, multiple property value changes.
		/// </summary>
		/// <param name="values">A collection of <see cref="PropertyValueMetaData"/> containing values set on the specified backing elements. </param>
		void SetValues(IEnumerable<PropertyValueMetaData> values);

		/// <summary>
		/// Removes a collection of <see cref="WorkflowItem"/> instances.
		/// </summary>
		/// <param name="items">The items to remove.</param>
		void RemoveRange(IEnumerable<WorkflowItem> items);
	}
}
