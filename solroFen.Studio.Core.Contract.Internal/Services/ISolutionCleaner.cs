/*
 * Declares a cleaning operation applied to a whole solution.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface ISolutionCleaner
    {
        void CleanSolution(Solution solution);
    }
}
