/*
 * Declares saving a whole solution or a single project.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Services;

public interface ISolutionSaver
{
    void SaveSolution(Solution solution);

    void SaveProject(Project project);
}
