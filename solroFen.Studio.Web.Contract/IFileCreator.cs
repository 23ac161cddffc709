/*
 * Creates new file assets for menus, cockpits, workflows and HTML pages; no title or folder is
 * passed in.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Contract;

public interface IFileCreator
{
    FileAsset CreateMenuFile();
    FileAsset CreateCockpitFile();
    FileAsset CreateWorkflowFile();
    FileAsset CreateHtmlFile();
}
