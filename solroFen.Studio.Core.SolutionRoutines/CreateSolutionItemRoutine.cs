/*
 * Adds a new folder under the folder the presenter picks as the add target, reusing an existing
 * folder with the same Id instead of adding a second one. It then displays the folder, calls
 * EditSelectedAsset and logs the result.
 */
using System.Linq;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.SolutionRoutines.Properties;

namespace solroFen.Studio.Core.SolutionRoutines;

public class CreateSolutionItemRoutine
{
    private readonly ISolutionItemPresenter _presenter;
    private readonly IFolderRepository _folderRepository;
    private readonly ILogger _logger;

    public CreateSolutionItemRoutine(ISolutionItemPresenter presenter,
                                     IFolderRepository folderRepository,
                                     ILogger logger)
    {
        this._presenter = presenter;
        this._folderRepository = folderRepository;
        this._logger = logger;
    }

    public FolderAsset? CreateFolder()
    {
        FolderAsset? addTarget = this._presenter.FindAddTarget();

        // No add target means no folder is created and null is returned.
        if (addTarget == null)
            return null;

        FolderAsset childFolder = this._folderRepository.CreateFolder(addTarget, Translations.NewFolder);

        // Check if folder already exists in the solution.
        FolderAsset? existingFolder = addTarget.Items.FirstOrDefault(i => i.Id == childFolder.Id) as FolderAsset;

        // Only a folder counts as existing: a non-folder item with the same Id gives null from the
        // as cast, and the new folder is added.
        if (existingFolder != null)
            childFolder = existingFolder;
        else
            addTarget.Add(childFolder);

        this._presenter.DisplaySolutionItem(childFolder);
        this._presenter.EditSelectedAsset();
        this._logger.Log($"Added new folder '{childFolder}' to '{addTarget}'.");
        return childFolder;
    }
}
