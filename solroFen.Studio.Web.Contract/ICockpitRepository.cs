/*
 * Stores cockpits in file assets. A cockpit file is created with a title under a parent folder,
 * and a cockpit is then saved into it or loaded back asynchronously. Teaser images referenced by a
 * cockpit file can be swapped from an old id to a new one, or removed by id.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract;

public interface ICockpitRepository
{
    void SaveCockpit(Cockpit cockpit, FileAsset file);
    Task<Cockpit> LoadCockpitAsync(FileAsset file);
    FileAsset CreateCockpitFile(string title, FolderAsset parentFolder);
    Task UpdateCockpitTeaserImageAsync(FileAsset cockpitFile, string oldId, string newId);
    Task RemoveCockpitTeaserImageAsync(FileAsset cockpitFile, string imageId);
}
