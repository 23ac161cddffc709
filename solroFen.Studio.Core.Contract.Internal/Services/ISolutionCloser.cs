/*
 * Declares closing the active solution, with a separate check beforehand.
 */
namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface ISolutionCloser
    {
        bool CanCloseSolution();

        Task<bool> CloseActiveSolutionAsync();
    }
}
