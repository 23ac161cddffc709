/*
 * Creates a web project with a given name inside an existing solution, asynchronously.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract;

public interface IProjectCreator
{
    Task<WebProject> CreateProjectAsync(string name, Solution solution);
}
