/*
 * Reads and writes cockpit files (".scp") through a CockpitParser created per call for the file's
 * project. Loading, teaser image edits and saving all use that parser. New files and teaser
 * changes are written through the file repository.
 */
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;
using solroFen.Studio.Web.FileStorage.Parsing;

namespace solroFen.Studio.Web.FileStorage;

internal class CockpitRepository : ICockpitRepository
{
  private readonly IFileRepository _fileRepository;

  private readonly IFileSystem _fileSystem;

  public CockpitRepository(IFileRepository fileRepository, IFileSystem fileSystem)
  {
    _fileRepository = fileRepository;
    _fileSystem = fileSystem;
  }

  public FileAsset CreateCockpitFile(string title, FolderAsset folder)
  {
    var parser = new CockpitParser(folder.Project, _fileSystem);

    var file = _fileRepository.CreateFile(folder, title, ".scp");
    // The new file is filled with the serialized data of a default Cockpit, so a later load finds
    // valid content.
    var jsonCockpit = parser.SaveCockpit(new Cockpit(file));

    _fileRepository.SaveFile(jsonCockpit, file);

    return file;
  }

  public async Task<Cockpit?> LoadCockpitAsync(FileAsset file)
  {
    var parser = new CockpitParser(file.Project, _fileSystem);

    var jsonCockpit = await parser.LoadCockpitDataAsync(file);

    if (jsonCockpit == null)
    {
      return null;
    }

    var cockpit = parser.LoadCockpitFile(jsonCockpit, file);
    // The name comes from the file name, so renaming the file renames the cockpit on its next
    // load.
    cockpit.Name = file.NameWithoutExtension;

    return cockpit;
  }

  public async Task UpdateCockpitTeaserImageAsync(FileAsset file, string oldId, string newId)
  {
    var parser = new CockpitParser(file.Project, _fileSystem);
    var data = await parser.LoadCockpitDataAsync(file);

    if (data == null)
    {
      return;
    }

    // Edits the stored data directly instead of a loaded Cockpit, and writes only when the teaser
    // references the old image id; otherwise the file is left untouched.
    if (data.Teaser?.ImageId == oldId)
    {
      data.Teaser.ImageId = newId;

      _fileRepository.SaveFile(data, file);
    }
  }

  public async Task RemoveCockpitTeaserImageAsync(FileAsset file, string imageId)
  {
    var parser = new CockpitParser(file.Project, _fileSystem);
    var data = await parser.LoadCockpitDataAsync(file);

    if (data == null)
    {
      return;
    }

    if (data.Teaser?.ImageId == imageId)
    {
      // Only the image id is cleared, so the rest of the teaser data stays in the file.
      data.Teaser.ImageId = null;

      _fileRepository.SaveFile(data, file);
    }
  }

  public void SaveCockpit(Cockpit cockpit, FileAsset file)
  {
    var parser = new CockpitParser(file.Project, _fileSystem);
    parser.SaveCockpitFile(cockpit, file);
  }
}
