/*
 * Lets the user copy an existing file into a solution folder: the presenter picks the target
 * folder, its absolute path is resolved, a file dialog supplies the source file, the asset copier
 * copies the file there, and the folder is displayed again.
 */
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.SolutionRoutines;

internal class AddExistingItemRoutine : IExistingItemCreator
{
    private ISolutionItemPresenter _presenter;
    private IFileSystemDialogPresenter _dialogPresenter;
    private IFileSystem _fileSystem;
    private IAssetCopier _assetCopier;

    public AddExistingItemRoutine(ISolutionItemPresenter presenter, IFileSystemDialogPresenter dialogPresenter,
                                  IFileSystem fileSystem, IAssetCopier assetCopier)
    {
        this._presenter = presenter;
        this._dialogPresenter = dialogPresenter;
        this._fileSystem = fileSystem;
        this._assetCopier = assetCopier;
    }

    public void AddExistingItem()
    {
        FolderAsset? addTarget = this._presenter.FindAddTarget();

        // Without a target folder the routine stops before any dialog is shown.
        if (addTarget == null)
            return;

        string targetDirectory = this._fileSystem.GetAbsolutePath(addTarget);
        string? sourceFile = this._dialogPresenter.ShowAddExistingItemDialog();

        // A null path means the dialog was canceled, so nothing is copied or redisplayed.
        if (sourceFile == null)
            return;

        this._assetCopier.CopyFile(sourceFile, targetDirectory);
        this._presenter.DisplaySolutionItem(addTarget);
    }
}
