using System.Collections;
using System.Collections.Generic;

namespace solroFen.Studio.Core.Entities.Workflow
{
    /// <summary>
    /// This interface is implemented by all containers in a workflow.
    /// </summary>
    public interface IHaveChildren
    {
        /// <summary>
        /// Gets the container containing the specified child.
        /// </summary>
        /// <param name="item">The item.</param>
        IList GetChildContainer(WorkflowItem item);
    }
}
