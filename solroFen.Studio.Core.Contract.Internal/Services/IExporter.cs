/*
 * Declares asynchronous export of a whole solution or of a single project.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface IExporter
    {
        Task ExportSolutionAsync(Solution solution);

        Task ExportProjectAsync(Project project);
    }
}
