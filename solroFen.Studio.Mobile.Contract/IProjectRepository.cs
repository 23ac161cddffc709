/*
 * Defines creating, loading by id and saving mobile projects within a solution. Creating and
 * loading may return null, and saving reports success as a bool.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract;

public interface IProjectRepository
{
    MobileProject? CreateProject(string title, Solution solution);
    MobileProject? LoadProject(string projectId, Solution solution);
    bool SaveProject(MobileProject? project);
}
