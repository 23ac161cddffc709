/*
 * Stores menus as indented JSON in ".smn" files. Loading reads the file, deserializes MenuData and
 * converts each item through MenuItemParser, then applies custom properties; saving runs the
 * reverse conversion and overwrites the file. Both directions share one set of serializer
 * settings, so type names written on save are read back on load.
 */
using Newtonsoft.Json;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;
using solroFen.Studio.Web.FileStorage.Parsing;

namespace solroFen.Studio.Web.FileStorage;

internal class MenuRepository : IMenuRepository
{
  private readonly IFileRepository _fileRepository;
  private readonly IFileSystem _fileSystem;
  private readonly MenuItemParser _menuItemParser;
  /// <summary>
  /// Auto type handling writes "$type" only where an object's runtime type differs from its
  /// declared type; null and default-valued members are omitted, and unknown members are ignored on
  /// read.
  /// </summary>
  private readonly JsonSerializerSettings _serializerSettings;

  private readonly CustomPropertiesParser _customPropertiesParser = new();

  public MenuRepository(IFileSystem fileSystem, IFileRepository fileRepository)
  {
    _fileSystem = fileSystem;
    _fileRepository = fileRepository;

    _menuItemParser = new MenuItemParser();

    _serializerSettings = new JsonSerializerSettings
    {
      Formatting = Formatting.Indented,
      NullValueHandling = NullValueHandling.Ignore,
      MissingMemberHandling = MissingMemberHandling.Ignore,
      DefaultValueHandling = DefaultValueHandling.Ignore,
      TypeNameHandling = TypeNameHandling.Auto
    };
  }

  public FileAsset CreateMenuFile(string title, FolderAsset folder)
  {
    var file = _fileRepository.CreateFile(folder, title, ".smn");
    var menu = new Menu(file);

    SaveMenu(menu, file);

    return file;
  }

  public async Task<Menu?> LoadMenuAsync(FileAsset file)
  {
    if (file == null)
    {
      return null;
    }

    // A null file or a missing file yields null rather than an exception.
    var filePath = _fileSystem.GetAbsolutePath(file);

    if (!File.Exists(filePath))
    {
      return null;
    }

    var content = await File.ReadAllTextAsync(filePath);
    var jMenu = JsonConvert.DeserializeObject<MenuData>(content, _serializerSettings);
    if (jMenu == null)
    {
      return null;
    }

    return LoadMenu(jMenu, file);
  }

  public void SaveMenu(Menu menu, FileAsset file)
  {
    var filePath = _fileSystem.GetAbsolutePath(file);

    // Writes nothing when no file exists at the path, so saving never creates a file.
    if (!File.Exists(filePath))
    {
      return;
    }

    var json = JsonConvert.SerializeObject(SaveMenu(menu), _serializerSettings);

    File.WriteAllText(filePath, json);
  }

  private Menu LoadMenu(MenuData jsonMenu, FileAsset file)
  {
    var menu = new Menu(file) { Id = jsonMenu.Id };

    // Item order in the file becomes the order of Menu.Items.
    foreach (var jItem in jsonMenu.Main)
    {
      var menuItem = _menuItemParser.LoadMenuItem(jItem, menu);

      menu.Items.Add(menuItem);
    }

    _customPropertiesParser.LoadCustomProperties(menu, jsonMenu);

    return menu;
  }

  private MenuData SaveMenu(Menu menu)
  {
    // Only the id, the items and the custom properties are written to the file.
    var jsonMenu = new MenuData
    {
      Id = menu.Id
    };

    foreach (var menuItem in menu.Items)
    {
      var jItem = _menuItemParser.SaveMenuItem(menuItem);

      jsonMenu.Main.Add(jItem);
    }


    _customPropertiesParser.SaveCustomProperties(menu, jsonMenu);

    return jsonMenu;
  }
}
