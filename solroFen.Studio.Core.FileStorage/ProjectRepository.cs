/*
 * Resolves the project files listed in a solution and renames projects on disk. LoadProject treats
 * projectId as relative to the solution file's directory. It hands the file to the registered
 * project manager whose file extension matches, then screens the result for version problems. Each
 * problem returns a FaultyProject tagged Missing, Error, NewerVersion or NeedsUpgrade instead of
 * throwing. When no manager claims the extension, the raw JSON is read for its version so the UI
 * can still tell an upgradable project from a broken one. Renaming changes the file first and
 * then, for projects directly under the solution folder, the folder too, updating project.Id after
 * each step.
 */
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage.DataClasses;
using Newtonsoft.Json;
using System.Reflection;

namespace solroFen.Studio.Core.FileStorage;

internal class ProjectRepository : IProjectRepository
{
    private readonly IProjectRegistryInternal _projectRegistry;
    private readonly IFileSystem _fileSystem;

    public ProjectRepository(IProjectRegistryInternal projectRegistry, IFileSystem fileSystem)
    {
        _projectRegistry = projectRegistry;
        _fileSystem = fileSystem;
    }

    public Project LoadProject(string projectId, Solution solution)
    {
        var absolutePath = Path.GetDirectoryName(solution.Id!);
        var realFullPath = Path.Combine(absolutePath!, projectId);

        // A path that resolves inside the solution folder is normalised back to a relative Id, so
        // later checks and the FaultyProject all carry the same relative form.
        if (_fileSystem.IsChildOf(realFullPath, absolutePath!))
        {
            projectId = Path.GetRelativePath(absolutePath!, realFullPath);
        }

        // The title is the file name alone, so "Game/Game.proj" gives "Game".
        var title = Path.GetFileNameWithoutExtension(projectId);
        var fullPath = Path.Combine(absolutePath!, title);
        var projectFolder = Path.GetRelativePath(absolutePath!, fullPath);

        if (!File.Exists(realFullPath))
        {
            return new FaultyProject(projectId, title, solution, FaultState.Missing);
        }

        // Managers are matched by extension, ignoring case, and the first match in registry order
        // wins.
        var projectManager = _projectRegistry.GetAllProjects()
            .Select(p => p.Manager)
            .FirstOrDefault(m => m.FileExtension.Equals(Path.GetExtension(projectId), StringComparison.OrdinalIgnoreCase));

        if (projectManager == null)
        {
            return HandleProjectErrorOnProjectManagerMissing(solution, title, realFullPath, projectId);
        }

        var result = projectManager.LoadProject(projectId, solution);
        if (result == null)
        {
            return new FaultyProject(projectId, title, solution, FaultState.Error);
        }

        // Only major and minor are compared against the entry assembly. With a studio at 2.3, a
        // project at 3.0 or 2.4 is NewerVersion, while 2.3.9 passes because build and revision are
        // ignored. If no entry assembly version is available, the check is skipped.
        var entryAssembly = Assembly.GetEntryAssembly();
        var studioVersion = entryAssembly?.GetName().Version;
        if (studioVersion != null)
        {
            if (result.Version.Major > studioVersion.Major)
            {
                return new FaultyProject(projectId, title, solution, FaultState.NewerVersion);
            }
            if (result.Version.Major == studioVersion.Major && result.Version.Minor > studioVersion.Minor)
            {
                return new FaultyProject(projectId, title, solution, FaultState.NewerVersion);
            }
        }

        // The upgrade case keeps the loaded version on the FaultyProject so callers can report
        // what it was saved with.
        if (projectManager.NeedsUpgrade(result))
        {
            var project = new FaultyProject(projectId, title, solution, FaultState.NeedsUpgrade)
            {
                Version = result.Version
            };
            return project;
        }

        return result;
    }

    /// <summary>
    /// Runs only when no manager owns the extension, so the file is parsed as generic ProjectData
    /// JSON. Only JsonException is caught here; file read errors propagate to LoadProject's caller.
    /// </summary>
    private FaultyProject HandleProjectErrorOnProjectManagerMissing(Solution solution, string title, string projectFile, string projectId)
    {
        try
        {
            var projectDataString = File.ReadAllText(projectFile);
            var projectData = JsonConvert.DeserializeObject<ProjectData>(projectDataString);
            // A file that deserialises to null is reported as Missing rather than Error.
            if (projectData == null)
            {
                return new FaultyProject(projectId, title, solution, FaultState.Error)
                {
                    FaultState = FaultState.Missing
                };
            }
            var result = new FaultyProject(projectId, title, solution, FaultState.Error);
            // An absent or unparsable version string leaves Version as the FaultyProject
            // constructor set it.
            if (Version.TryParse(projectData?.Version, out var fileVersion))
            {
                result.Version = fileVersion;
            }
            // Every registered manager is asked whether it would upgrade this file's version. If
            // any says yes, the project is NeedsUpgrade; otherwise it stays Error.
            if (_projectRegistry.GetAllProjects()
                    .Select(p => p.Manager)
                    .FirstOrDefault(m => m.NeedsUpgrade(result)) == null)
            {
                result.FaultState = FaultState.Error;
            }
            else
            {
                result.FaultState = FaultState.NeedsUpgrade;
            }
            return result;
        }
        catch (JsonException)
        {
            return new FaultyProject(projectId, title, solution, FaultState.Error)
            {
                FaultState = FaultState.Error
            };
        }
    }

    /// <summary>
    /// The folder rename runs only after the file rename succeeds. If the folder step then fails,
    /// the file keeps its new name and the method returns false.
    /// </summary>
    public bool RenameProject(Project project, string newName)
    {
        if (!RenameProjectFile(project, newName))
        {
            return false;
        }

        return RenameProjectFolder(project, newName);
    }

    private bool RenameProjectFile(Project project, string newName)
    {
        var fullPath = Path.GetDirectoryName(project.Solution.Id!);
        if (fullPath == null)
        {
            return false;
        }
        // project.Id is relative to the solution directory. For solution C:\S\S.sln, Id
        // "Game\Game.proj" and newName "Arena", the file moves to C:\S\Game\Arena.proj and the Id
        // becomes "Game\Arena.proj".
        var transientPath = Path.Combine(fullPath, project.Id!);
        var projectFolder = Path.GetDirectoryName(transientPath);
        if (projectFolder == null)
        {
            return false;
        }

        var extension = Path.GetExtension(transientPath);
        var newPath = Path.Combine(projectFolder, newName + extension);
        var relativePath = Path.GetRelativePath(fullPath, newPath);

        // An existing target file refuses the rename instead of overwriting it.
        if (File.Exists(newPath))
        {
            return false;
        }

        try
        {
            File.Move(transientPath, newPath);
        }
        catch (Exception)
        {
            return false;
        }

        project.Id = relativePath;
        project.Name = newName;
        return true;
    }

    private bool RenameProjectFolder(Project project, string newName)
    {
        var solutionFolder = Path.GetDirectoryName(project.Solution.Id!);
        if (solutionFolder == null)
        {
            return false;
        }
        var projectFile = Path.Combine(solutionFolder, project.Id!);
        var projectFolder = Path.GetDirectoryName(projectFile);
        if (projectFolder == null)
        {
            return false;
        }
        var parentFolder = Path.GetDirectoryName(projectFolder);
        if (parentFolder == null)
        {
            return false;
        }

        // The exact string comparison means only a project folder sitting directly in the solution
        // folder is renamed. A project file in the solution folder itself, or nested deeper,
        // succeeds without any folder move.
        if (solutionFolder != parentFolder)
        {
            return true;
        }

        var newFolder = Path.Combine(parentFolder, newName);
        if (Directory.Exists(newFolder))
        {
            return false;
        }
        var extension = Path.GetExtension(projectFile);
        // project.Name already holds newName from the file step, so this relies on
        // RenameProjectFile running first. Continuing the example, the folder becomes C:\S\Arena
        // and the Id "Arena\Arena.proj".
        var relativePath = Path.Combine(newName, project.Name + extension);
        try
        {
            Directory.Move(projectFolder, newFolder);
        }
        catch (Exception)
        {
            return false;
        }

        project.Id = relativePath;
        return true;
    }

}
