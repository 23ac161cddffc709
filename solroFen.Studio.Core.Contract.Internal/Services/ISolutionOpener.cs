/*
 * Declares opening a solution with or without an identifier, each possibly yielding null, plus a
 * check for a given identifier.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface ISolutionOpener
    {
        bool CanOpenSolution(string solutionId);

        Task<Solution?> OpenSolutionAsync();

        Task<Solution?> OpenSolutionAsync(string solutionId);
    }
}
