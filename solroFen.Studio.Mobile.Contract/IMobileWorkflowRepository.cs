/*
 * Extends the core workflow repository with file-based operations for mobile workflows. It can
 * create a workflow file under a parent folder and save a workflow to a file. It can load a
 * workflow asynchronously from a file, or load a single item from stored item data into an
 * existing workflow.
 */
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.Contract;

public interface IMobileWorkflowRepository : IWorkflowRepository
{
    FileAsset? CreateWorkflowFile(string title, FolderAsset parentFolder);
    void SaveWorkflow(Workflow workflow, FileAsset? file);
    Task<Workflow?> LoadWorkflowAsync(FileAsset? file);
    LoadWorkflowItemResult LoadWorkflowItem(WorkflowItemData workflowItemData, Workflow workflow);
}
