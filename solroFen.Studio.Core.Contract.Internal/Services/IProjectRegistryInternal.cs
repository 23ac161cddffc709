/*
 * Declares lookups over the project registry: listing every entry, or getting a project's manager
 * or presenter by identifier, either of which may be null.
 */
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface IProjectRegistryInternal
    {
        IEnumerable<ProjectRegistryEntry> GetAllProjects();

        IProjectManager? GetProjectManagerForProject(string projectId);

        IProjectPresenter? GetProjectPresenterForProject(string projectId);
    }
}
