using System.Threading.Tasks;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.Contract.Workflow
{
	/// <summary>
	/// Defines a service that is able to present workflow items in a workflow.
	/// </summary>
	public interface IWorkflowItemPresenter
	{
		/// <summary>
		/// Presents a <see cref="WorkflowItem"/> asynchronously. This method will,
		/// if the item is already loaded, expand the node and focus the item with
		/// the canvas. If it isn't loaded, the service will present the items stored
		/// in the specified path for subsequent loading.
		/// </summary>
		/// <param name="entity">
		/// Entity with the information about the <see cref="EditorEntity"/>
		/// instance that is being tried to navigate to. The <see cref="EditorEntity.OwnerId"/> will
		/// contain the <see cref="Workflow"/> instance's path.
		/// </param>
		/// <returns>A task controlling the asynchronous operation.</returns>
		Task PresentItemAsync(EditorEntity entity);
	}
}
