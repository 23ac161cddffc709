/*
 * Asks the user to confirm removing or deleting solution items, with one localized dialog for each
 * kind of item and two generic ones for several items. Each method fills the dialog's title and
 * text from the translation resources, formatting the item's name into the text with the current
 * culture. Each method awaits the dialog and returns whether the user chose the primary OK button.
 */
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Shell.Resources;
using System.Globalization;

namespace solroFen.Studio.Core.Shell;

internal class DeletionConfirmationPresenter : IDeletionConfirmationPresenter
{
    public async Task<bool> ShowProjectRemovalDialogAsync(Project project)
    {
        ContentDialog dialog = new()
        {
            Title = Translations.RemoveProjectQuestion,
            Content = string.Format(
                CultureInfo.CurrentCulture,
                Translations.RemoveProjectConfirmation,
                project.Name),
            PrimaryButtonText = Translations.Ok,
            CloseButtonText = Translations.Cancel
        };

         // Only the primary OK button counts as consent. Cancel or any other way of closing the
         // dialog gives false, so the caller should keep the project.
         return await dialog.ShowAsync() == ContentDialogResult.Primary;
    }

    public async Task<bool> ShowFolderDeletionDialogAsync(FolderAsset folder)
    {
        ContentDialog dialog = new()
        {

            Title = Translations.DeleteFolderQuestion,
            Content = string.Format(
                CultureInfo.CurrentCulture,
                Translations.DeleteFolderAssetConfirmation,
                folder.Name),
            PrimaryButtonText = Translations.Ok,
            CloseButtonText = Translations.Cancel
        };

        return await dialog.ShowAsync() == ContentDialogResult.Primary;
    }

    public async Task<bool> ShowFileDeletionDialogAsync(FileAsset file)
    {
        ContentDialog dialog = new()
        {
            Title = Translations.DeleteFileQuestion,
            Content = string.Format(
                CultureInfo.CurrentCulture,
                Translations.DeleteFileAssetConfirmation,
                file.Name),
            PrimaryButtonText = Translations.Ok,
            CloseButtonText = Translations.Cancel
        };

        return await dialog.ShowAsync() == ContentDialogResult.Primary;
    }

    public async Task<bool> ShowClassRemovalDialogAsync(DomainClass domainClass)
    {
        ContentDialog dialog = new()
        {
            Title = Translations.RemoveClassQuestion,
            Content = string.Format(
                CultureInfo.CurrentCulture,
                Translations.RemoveClassConfirmation,
                domainClass.Name),
            PrimaryButtonText = Translations.Ok,
            CloseButtonText = Translations.Cancel
        };

        return await dialog.ShowAsync() == ContentDialogResult.Primary;
    }

    /// <summary>
    /// The text takes two placeholders, the attribute name and then its owning class's name.
    /// </summary>
    public async Task<bool> ShowAttributeRemovalDialogAsync(DomainAttribute domainAttribute)
    {
        ContentDialog dialog = new()
        {
            Title = Translations.RemoveAttributeQuestion,
            Content = string.Format(
                CultureInfo.CurrentCulture,
                Translations.RemoveAttributeConfirmation,
                domainAttribute.Name,
                domainAttribute.OwningClass!.Name),
            PrimaryButtonText = Translations.Ok,
            CloseButtonText = Translations.Cancel
        };

        return await dialog.ShowAsync() == ContentDialogResult.Primary;
    }

    /// <summary>
    /// Carries no item names, so the same wording serves any number of selected assets.
    /// </summary>
    public async Task<bool> ShowGenericDeletionDialogAsync()
    {
        ContentDialog dialog = new()
        {
            Title = Translations.DeleteAssetsQuestion,
            Content = Translations.DeleteAssetsConfirmation,
            PrimaryButtonText = Translations.Ok,
            CloseButtonText = Translations.Cancel
        };

        return await dialog.ShowAsync() == ContentDialogResult.Primary;
    }

    /// <summary>
    /// Unlike the other dialogs, no title is set here, so only the confirmation text and the
    /// buttons appear.
    /// </summary>
    public async Task<bool> ShowGenericRemovalDialogAsync()
    {
        ContentDialog dialog = new()
        {
            Content = Translations.RemoveItemsConfirmation,
            PrimaryButtonText = Translations.Ok,
            CloseButtonText = Translations.Cancel
        };

        return await dialog.ShowAsync() == ContentDialogResult.Primary;
    }
}
