/*
 * Creates web projects, loads them by id within a solution, and saves them; saving returns a bool
 * reporting the outcome.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract;

public interface IProjectRepository
{
    WebProject CreateProject(string title, Solution solution);
    WebProject LoadProject(string projectId, Solution solution);
    bool SaveProject(WebProject project);
}
