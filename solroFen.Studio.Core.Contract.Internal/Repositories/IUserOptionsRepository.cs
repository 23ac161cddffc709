/*
 * Declares loading and saving user options per solution, and document layouts as strings keyed by
 * project identifier.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Repositories
{
    public interface IUserOptionsRepository
    {
        UserOptions LoadUserOptions(Solution solution);

        void SaveUserOptions(Solution solution, UserOptions options);

        void SaveDocumentLayout(string projectId, string documentLayout);

        string LoadDocumentLayout(string projectId);
    }
}
