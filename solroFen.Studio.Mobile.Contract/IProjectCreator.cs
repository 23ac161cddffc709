/*
 * Defines asynchronous creation of a mobile project inside a solution from a project-creation
 * result, with a nullable outcome.
 */
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract;

public interface IProjectCreator
{
    Task<MobileProject?> CreateProjectAsync(ProjectCreationResult result, Solution solution);
}
