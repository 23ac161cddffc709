using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.Contract.Workflow
{
	/// <summary>
	/// Interface that allows to manage workflow elements.
	/// </summary>
	public interface IWorkflowRepository
	{
		/// <summary>
		/// Loads a collection workflow items from a serialized string.
		/// </summary>
		/// <param name="serialized">The serialized workflow items to load (as a string).</param>
		/// <param name="context">The entity specifying the context in which the workflow will be loaded.</param>
		/// <returns>A <see cref="LoadWorkflowItemResult"/> containing the collection of loaded items or an error message.</returns>
		LoadWorkflowItemResult[] LoadWorkflowItems(string serialized, EditorEntity context);

		/// <summary>
		/// Saves a collection of serialized items to a string.
		/// </summary>
		/// <param name="selectedItems">The items that will be serialized.</param>
		/// <returns>A string containing the serialized elements</returns>
		string SaveWorkflowItems(WorkflowItem[] selectedItems);
	}
}
