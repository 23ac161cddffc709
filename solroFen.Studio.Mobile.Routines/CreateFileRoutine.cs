/*
 * Adds a new workflow file to the folder the presenter picks, then displays it, puts it into edit
 * mode and opens it.
 */
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Routines.Properties;
using System.Linq;

namespace solroFen.Studio.Mobile.Routines;

public class CreateFileRoutine : IFileCreator
{
    private readonly ISolutionItemPresenter _presenter;
    private readonly IMobileWorkflowRepository _workflowRepository;
    private readonly IFileOpener _opener;
    private readonly ILogger _logger;

    public CreateFileRoutine(ISolutionItemPresenter presenter, IMobileWorkflowRepository workflowRepository, IFileOpener opener, ILogger logger)
    {
        _presenter = presenter;
        _workflowRepository = workflowRepository;
        _opener = opener;
        _logger = logger;
    }

    public FileAsset? AddNewWorkflowFile()
    {
        var folder = _presenter.FindAddTarget();
        // With no target folder, nothing is created and the caller gets null.
        if (folder == null)
        {
            return null;
        }

        var file = _workflowRepository.CreateWorkflowFile(Translations.Workflow, folder);
        // If the folder already holds an item with the new file's Id, that existing FileAsset is
        // reused instead of adding a second entry with the same Id.
        var existing = folder.Items.FirstOrDefault(i => i.Id == file.Id) as FileAsset;
        if (existing != null)
        {
            file = existing;
        }
        else
        {
            folder.Add(file);
        }

        _presenter.DisplaySolutionItem(file);
        _presenter.EditSelectedAsset();
        // The open is started without being awaited, so the file is logged and returned before
        // opening finishes.
        _opener.OpenFileAsync(file).FireAndForget();

        _logger.Log($"Added new file '{file}' to '{folder}'.");
        return file;
    }
}
