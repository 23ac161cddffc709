/*
 * Removes projects from the solution and deletes files and folders, after the user confirms in a
 * dialog. When the selection's common ancestor is itself selected, only that item is removed, with
 * a dialog for its type, because it contains the rest. Otherwise a single generic dialog confirms
 * the whole set. Projects are only detached from the solution and their editors force-closed,
 * while files and folders are also deleted through the repositories, with a removal message raised
 * for each file.
 */
namespace solroFen.Studio.Core.SolutionRoutines;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

public class RemoveSolutionItemRoutine
{
	private Workspace _workspace;
	private ISolutionItemFinder _finder;
	private IDeletionConfirmationPresenter _presenter;
	private IFileRepository _fileRepository;
	private IFolderRepository _folderRepository;
	private IDocumentCloser _fileCloser;
	private ILogger _logger;
	private IMessageBroker _messageBroker;

	public RemoveSolutionItemRoutine(Workspace workspace, ISolutionItemFinder finder, IDeletionConfirmationPresenter presenter,
		IFileRepository fileRepository, IFolderRepository folderRepository, IDocumentCloser fileCloser,
		ILogger logger, IMessageBroker messageBroker)
	{
		_workspace = workspace;
		_finder = finder;
		_presenter = presenter;
		_fileRepository = fileRepository;
		_folderRepository = folderRepository;
		_fileCloser = fileCloser;
		_logger = logger;
		_messageBroker = messageBroker;
	}

	/// <summary>
	/// Empty input counts as success and shows no dialog. Selecting a folder and a file inside it
	/// makes the folder the common ancestor, so only the folder is removed.
	/// </summary>
	public async Task<bool> RemoveSolutionItemsAsync(IEnumerable<SolutionItem> items)
	{
		if (!items.Any())
		{
			return true;
		}
		var commonAncestor = _finder.FindCommonAncestor(items);
		if (commonAncestor is not null && items.Contains(commonAncestor))
		{
			return await RemoveSingleItemAsync(commonAncestor);
		}
		return await RemoveMultipleItemsAsync(items);
	}

	private async Task<bool> RemoveMultipleItemsAsync(IEnumerable<SolutionItem> items)
	{
		// If every item is a project the removal dialog is shown, otherwise the deletion dialog; a
		// mixed selection therefore gets the deletion wording.
		bool arePure = items.All(i => i is Project);
		if (arePure)
		{
			if (!await _presenter.ShowGenericRemovalDialogAsync())
			{
				return false;
			}
		}
		else
		{
			if (!await _presenter.ShowGenericDeletionDialogAsync())
			{
				return false;
			}
		}
		// Items are copied to an array before the loop. Items that are not a project, file or
		// folder are skipped silently.
		var cache = items.ToArray();
		foreach (var item in cache)
		{
			if (item is Project project)
			{
				ForceRemoveProject(project);
			}
			else if (item is FileAsset file)
			{
				DeleteFile(file);
			}
			else if (item is FolderAsset folder)
			{
				DeleteFolder(folder);
			}
		}
		return true;
	}

	private async Task<bool> RemoveSingleItemAsync(SolutionItem item)
	{
		if (item is Project project)
		{
			if (!await _presenter.ShowProjectRemovalDialogAsync(project))
			{
				return false;
			}
			ForceRemoveProject(project);
			return true;
		}
		else if (item is FolderAsset folder)
		{
			if (!await _presenter.ShowFolderDeletionDialogAsync(folder))
			{
				return false;
			}
			DeleteFolder(folder);
			return true;
		}
		else if (item is FileAsset file)
		{
			if (!await _presenter.ShowFileDeletionDialogAsync(file))
			{
				return false;
			}
			DeleteFile(file);
			return true;
		}
		// Items of any other type are not removed and report false.
		return false;
	}

	private void DeleteFolder(FolderAsset folder)
	{
		// Acts only while the folder is still listed in its parent, so a folder already removed
		// earlier in the same batch is skipped.
		if (folder.Parent is ProjectItem parent && parent.Items.Contains(folder))
		{
			var parentFolder = folder.Parent;
			parentFolder.Remove(folder);
			// For every file below the folder, any open editor is force-closed and a removal
			// message is raised, before the folder itself is deleted from disk.
			foreach (var file in folder.AllItems.OfType<FileAsset>())
			{
				var editor = _workspace.Editors.FirstOrDefault(e => e.File == file);
				if (editor is not null)
				{
					_fileCloser.ForceCloseDocument(editor);
				}
				_messageBroker.Raise(new SolutionItemRemovedMessage(file));
			}
			_folderRepository.DeleteFolder(folder);
			_logger.Log($"Deleted folder '{folder}' from '{parentFolder}'.");
		}
	}

	private void DeleteFile(FileAsset file)
	{
		if (file.Parent is ProjectItem parent && parent.Items.Contains(file))
		{
			var parentFolder = file.Parent;
			// Unlike folders, the file is deleted and announced before its editor is closed.
			parentFolder.Remove(file);
			_fileRepository.DeleteFile(file);
			_messageBroker.Raise(new SolutionItemRemovedMessage(file));
			var editor = _workspace.Editors.FirstOrDefault(e => e.File == file);
			if (editor is not null)
			{
				_fileCloser.ForceCloseDocument(editor);
			}
			_logger.Log($"Deleted file '{file}' from '{parentFolder}'.");
		}
	}

	/// <summary>
	/// Public and without a dialog: detaches the project from its solution and force-closes its
	/// editors, but deletes nothing from disk here.
	/// </summary>
	public void ForceRemoveProject(Project project)
	{
		project.Solution.Remove(project);
		// Editors are found through the project's own solution workspace, not the injected one,
		// and the matches are copied to an array before any is closed.
		foreach (var editor in project.Solution.Workspace.Editors.Where(e => e.File.Project == project).ToArray())
		{
			_fileCloser.ForceCloseDocument(editor);
		}
		_logger.Log($"Removed project '{project.Name}' from solution '{project.Solution.Name}'.");
	}
}
