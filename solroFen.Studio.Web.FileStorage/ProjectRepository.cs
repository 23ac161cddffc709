/*
 * Creates, loads and saves web project files (".psproj") as JSON, with project ids stored as paths
 * relative to the solution file's directory. Loading copies the stored export directory, target
 * version, version and settings onto a new WebProject and resolves the main menu and landing pages
 * against the assets assigned to the project root. Saving writes these values back and stamps the
 * entry assembly's version.
 */
using System.Reflection;
using Newtonsoft.Json;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;
using solroFen.Studio.Web.FileStorage.Parsing;

namespace solroFen.Studio.Web.FileStorage;

internal class ProjectRepository : IProjectRepository
{
  private readonly IAssetLoader _assetLoader;
  private readonly ILogger _logger;

  private readonly SettingsParser _settingsParser = new();

  public ProjectRepository(IAssetLoader assetLoader, ILogger logger)
  {
    _assetLoader = assetLoader;
    _logger = logger;
  }

  public WebProject CreateProject(string title, Solution solution)
  {
    var solutionDirectory = Path.GetDirectoryName(solution.Id);
    EnsureDirectoryExists(solutionDirectory);

    // Example: solution "C:\S\app.sln" and title "Web" give directory "C:\S\Web", full path
    // "C:\S\Web\Web.psproj" and id "Web\Web.psproj".
    var projectDirectory = Path.Combine(solutionDirectory, title);
    EnsureDirectoryExists(projectDirectory);

    var fullId = Path.Combine(projectDirectory, title + ".psproj");
    var projectId = Path.GetRelativePath(solutionDirectory, fullId);

    Path.GetRelativePath(solutionDirectory, projectDirectory);

    var project = new WebProject(projectId, title, solution);

    // The new project file is written immediately.
    SaveProject(project);

    return project;
  }

  private void EnsureDirectoryExists(string directory)
  {
    if (!Directory.Exists(directory))
    {
      Directory.CreateDirectory(directory);
    }
  }

  public WebProject? LoadProject(string projectId, Solution solution)
  {
    var solutionDirectory = Path.GetDirectoryName(solution.Id);
    if (solutionDirectory == null)
    {
      return null;
    }

    // projectId is relative to the solution directory, so "Web\Web.psproj" resolves next to the
    // solution file.
    var filePath = Path.Combine(solutionDirectory, projectId);

    if (!File.Exists(filePath))
    {
      return null;
    }

    ProjectData? jsonProject = null;

    try
    {
      jsonProject = JsonConvert.DeserializeObject<ProjectData>(File.ReadAllText(filePath));
      if (jsonProject == null)
      {
        return null;
      }
    }
    catch (JsonException jsonException)
    {
      _logger.Log($"Exception while trying to load smart project: {jsonException.Message}");
    }

    var name = Path.GetFileNameWithoutExtension(filePath);
    var projectDirectory = Path.GetDirectoryName(filePath);
    if (projectDirectory == null)
    {
      return null;
    }

    Path.GetRelativePath(solutionDirectory, projectDirectory);

    var project = new WebProject(projectId, name, solution);

    // Blank or missing stored values leave the WebProject defaults in place; an unparsable version
    // leaves Version unchanged.
    if (!string.IsNullOrWhiteSpace(jsonProject?.ExportDirectory))
    {
      project.ExportDirectory = jsonProject.ExportDirectory;
    }

    if (!string.IsNullOrWhiteSpace(jsonProject?.TargetVersion))
    {
      project.TargetVersion = jsonProject.TargetVersion;
    }

    if (Version.TryParse(jsonProject?.Version, out var version))
    {
      project.Version = version;
    }

    // Assets must be assigned before the lookups below, since the main menu and landing pages are
    // found by id in project.Root.AllItems.
    _assetLoader.AssignAssets(project.Root);

    var mainMenuFileId = ConvertPossibleLegacyFileId(jsonProject?.MainMenuFile, project);
    // A stored id with no matching asset, or one that is not a FileAsset, leaves the reference
    // null.
    project.MainMenuFile = project.Root.AllItems.FirstOrDefault(f => f.Id == mainMenuFileId) as FileAsset;

    foreach (var landingPageData in jsonProject?.LandingPages ?? Enumerable.Empty<LandingPageData>())
    {
      var page = new LandingPage { Name = landingPageData.Name };
      page.HtmlFile = project.Root.AllItems.FirstOrDefault(f => f.Id == landingPageData.HtmlFile) as FileAsset;

      project.LandingPages.Add(page);
    }


    if (jsonProject != null)
    {
      project.Settings = _settingsParser.LoadSettings(jsonProject.Settings, project);
    }

    return project;
  }

  /// <summary>
  /// Drops a leading project-name segment from stored ids, e.g. for project "Web" the id
  /// "Web\menu.smn" becomes "menu.smn"; other ids pass through unchanged.
  /// </summary>
  private string ConvertPossibleLegacyFileId(string? fileId, Project project)
  {
    if (fileId == null)
    {
      return null;
    }

    var paths = fileId.Split("\\");
    if (paths.First() == project.Name)
    {
      fileId = string.Join("\\", paths.Skip(1));
    }

    return fileId;
  }

  public bool SaveProject(WebProject project)
  {
    var solutionDirectory = Path.GetDirectoryName(project.Solution.Id);
    if (solutionDirectory == null)
    {
      return false;
    }

    EnsureDirectoryExists(solutionDirectory);

    // project.Id is relative, so combining it with the solution directory gives the file path;
    // that file's folder is created if missing.
    var combinedFileName = Path.Combine(solutionDirectory, project.Id);
    var directoryName = Path.GetDirectoryName(combinedFileName);
    if (directoryName == null)
    {
      return false;
    }

    EnsureDirectoryExists(directoryName);


    // File references are stored as asset ids, and Version records the running application's
    // entry-assembly version rather than project.Version.
    var jsonProject = new ProjectData
    {
      ExportDirectory = project.ExportDirectory,
      MainMenuFile = project.MainMenuFile?.Id,
      TargetVersion = project.TargetVersion,


      LandingPages = project.LandingPages.Select(l =>
        new LandingPageData { Name = l.Name, HtmlFile = l.HtmlFile?.Id }).ToList(),
      Version = Assembly.GetEntryAssembly()?.GetName().Version?.ToString(),
      Settings = _settingsParser.SaveSettings(project.Settings)
    };

    // Overwrites any existing project file, encoded as UTF-8.
    File.WriteAllText(combinedFileName, JsonConvert.SerializeObject(jsonProject, Formatting.Indented), System.Text.Encoding.UTF8);

    return true;
  }
}
