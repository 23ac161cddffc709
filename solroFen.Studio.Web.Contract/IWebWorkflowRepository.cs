/*
 * Extends the core workflow repository with file-based storage. A workflow file is created under a
 * parent folder, and a workflow is saved to or loaded from a file asset.
 */
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.Contract;

public interface IWebWorkflowRepository : IWorkflowRepository
{
    void SaveWorkflow(Workflow workflow, FileAsset file);

    Task<Workflow> LoadWorkflowAsync(FileAsset file);

    FileAsset CreateWorkflowFile(string title, FolderAsset parentFolder);

    /// <summary>
    /// Turns one stored item record into an item of the given workflow, and reports the outcome as
    /// a LoadWorkflowItemResult rather than the bare item.
    /// </summary>
    LoadWorkflowItemResult LoadWorkflowItem(WorkflowItemData workflowItemData, Workflow workflow);
}
