/*
 * Declares changing a project's export path to a new directory.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface IExportPathChanger
    {
        void ChangeExportPath(Project project, string newExportDirectory);
    }
}
