/*
 * Declares asynchronously saving a solution's modified editors, completing with a bool.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface IModifiedEditorsSaver
    {
        Task<bool> SaveModifiedEditorsAsync(Solution solution);
    }
}
