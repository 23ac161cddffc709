using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.Contract.Workflow
{
    /// <summary>
    /// Defines an object that can create workflow items.
    /// </summary>
    public interface IWorkflowItemCreator
    {
        /// <summary>
        /// Creates a root <see cref="WorkflowItem"/> that has not been added to any parent. This type of
        /// item can not be undone.
        /// </summary>
        /// <typeparam name="T">The type of the workflow item to create.</typeparam>
        /// <param name="workflow">The workflow to create the root item in.</param>
        /// <param name="position">The position where the root item will be created.</param>
        /// <param name="name">The name of the root item.</param>
        /// <returns>The root workflow item.</returns>
        T CreateRootItem<T>(Entities.Workflow.Workflow workflow, Point position, string name) where T : WorkflowItem;

        /// <summary>
        /// Adds a <see cref="WorkflowItem"/> to a specified parent.
        /// </summary>
        /// <param name="item">The item to add.</param>
        /// <param name="parent">The parent node to be added to.</param>
        /// <param name="position">The position where the item will be added to.</param>
        void AddItem(WorkflowItem item, WorkflowItem parent, Point position);
    }
}
