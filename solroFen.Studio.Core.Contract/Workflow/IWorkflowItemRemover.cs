using solroFen.Studio.Core.Entities.Workflow;
using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract.Workflow
{
    /// <summary>
    /// Defines a class that can remove workflow items.
    /// </summary>
    public interface IWorkflowItemRemover
    {
        /// <summary>
        /// Removes a <see cref="WorkflowItem"/>.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        void Remove(WorkflowItem item);

        /// <summary>
        /// Removes a collection of <see cref="WorkflowItem"/> instances.
        /// </summary>
        /// <param name="items">The items to remove.</param>
        void RemoveRange(IEnumerable<WorkflowItem> items);
    }
}
