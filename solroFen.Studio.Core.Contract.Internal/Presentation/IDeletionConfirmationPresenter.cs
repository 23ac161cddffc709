/*
 * Declares confirmation dialogs shown before a project is removed, a folder or file is deleted, or
 * a domain class or attribute is removed, plus generic deletion and removal variants; each
 * completes with a bool.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Presentation
{
    public interface IDeletionConfirmationPresenter
    {
        Task<bool> ShowProjectRemovalDialogAsync(Project project);

        Task<bool> ShowFolderDeletionDialogAsync(FolderAsset folder);

        Task<bool> ShowFileDeletionDialogAsync(FileAsset file);

        Task<bool> ShowClassRemovalDialogAsync(DomainClass domainClass);

        Task<bool> ShowAttributeRemovalDialogAsync(DomainAttribute domainAttribute);

        Task<bool> ShowGenericDeletionDialogAsync();

        Task<bool> ShowGenericRemovalDialogAsync();
    }
}
