/*
 * Saves a menu into a file asset and loads it back asynchronously, and creates a new menu file
 * with a title inside a folder.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract;

public interface IMenuRepository
{
    void SaveMenu(Menu menu, FileAsset file);
    Task<Menu> LoadMenuAsync(FileAsset file);
    FileAsset CreateMenuFile(string title, FolderAsset folder);
}
