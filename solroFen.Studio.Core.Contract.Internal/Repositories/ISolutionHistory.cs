/*
 * Declares a contract that updates history with the given solution.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Repositories
{
    public interface ISolutionHistory
    {
        void UpdateHistory(Solution solution);
    }
}
