/*
 * Declares loading and saving a solution's document layout, where loading yields each editor
 * paired with its manager.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface IDocumentLayoutSerializer
    {
        IEnumerable<LoadEditorLayoutResult> LoadLayout(Solution solution);

        void SaveLayout(Solution solution);
    }
}
