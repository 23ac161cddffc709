/*
 * Declares the ways to create a project: along with opening a solution, from a creation result, as
 * a new project in a solution, or by adding an existing one; each may yield null.
 */
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Services;

public interface IProjectCreator
{
    Task<Project?> CreateProjectAndOpenSolutionAsync();

    Task<Project?> CreateAndOpenProjectAsync(ProjectCreationResult result);

    Task<Project?> AddNewProjectAsync(Solution solution);

    Project? AddExistingProject(Solution solution);

    Project? AddExistingProject(string projectId, Solution solution);
}
