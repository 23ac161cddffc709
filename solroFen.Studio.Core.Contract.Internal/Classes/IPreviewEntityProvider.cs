/*
 * Declares a source of preview entities looked up by class name, one at a time or in a requested
 * quantity, with calls to update attribute requirements and to reset previews or entities.
 */
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Classes;

public interface IPreviewEntityProvider
{
    Task UpdateAttributeRequirementsAsync(string className, string[] attributeNames);

    Task LoadPreviewAsync(Solution solution);

    ExternalEntity GetPreviewEntity(string className);

    IEnumerable<ExternalEntity> GetPreviewEntities(string className, int quantity);

    void ResetPreview();

    Task ResetEntitiesAsync(Solution solution);
}
