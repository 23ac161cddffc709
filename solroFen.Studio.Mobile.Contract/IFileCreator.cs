/*
 * Declares one operation that adds a new workflow file and may return no file asset.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Mobile.Contract;

public interface IFileCreator
{
    FileAsset? AddNewWorkflowFile();
}
