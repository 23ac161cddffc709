using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.Contract.Services
{
    /// <summary>
    /// Interface that calculates the correct name for a workflow item
    /// based on its position in the navigation tree.
    /// </summary>
    public interface INamingScopeManager
    {
        /// <summary>
        /// Returns the name to use, which may differ from desiredName.
        /// </summary>
        string ApplyNamingScope(WorkflowItem workflowItem, string desiredName);
    }
}
