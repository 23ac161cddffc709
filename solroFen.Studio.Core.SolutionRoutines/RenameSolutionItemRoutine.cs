/*
 * Renames a file, folder, project or solution through the matching repository. On success it
 * raises one renamed message carrying the previous name and id. Each type-specific method logs
 * only when its repository reports success.
 */
namespace solroFen.Studio.Core.SolutionRoutines;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;

public class RenameSolutionItemRoutine
{
	private IFileRepository _fileRepository;
	private IFolderRepository _folderRepository;
	private IProjectRepository _projectRepository;
	private ISolutionRepository _solutionRepository;
	private IMessageBroker _messageBroker;
	private ILogger _logger;

	public RenameSolutionItemRoutine(IFileRepository fileRepository, IFolderRepository folderRepository,
		IProjectRepository projectRepository, ISolutionRepository solutionRepository, IMessageBroker messageBroker, ILogger logger)
	{
		_fileRepository = fileRepository;
		_folderRepository = folderRepository;
		_projectRepository = projectRepository;
		_solutionRepository = solutionRepository;
		_messageBroker = messageBroker;
		_logger = logger;
	}

	/// <summary>
	/// Blank or whitespace titles are refused before any repository call. The old name and id are
	/// captured before any rename so the message can report them.
	/// </summary>
	public bool Rename(SolutionItem item, string newTitle)
	{
		if (string.IsNullOrWhiteSpace(newTitle))
		{
			return false;
		}
		bool success = false;
		string oldName = item.Name;
		string oldId = item.Id;
		// These are separate checks rather than else-if; an item matching none of the types leaves
		// success false and raises no message.
		if (item is FileAsset file)
		{
			// For files the message's old name is NameWithoutExtension rather than Name.
			oldName = file.NameWithoutExtension;
			success = RenameFile(file, newTitle);
		}
		if (item is FolderAsset folder)
		{
			success = RenameFolder(folder, newTitle);
		}
		if (item is Project project)
		{
			success = RenameProject(project, newTitle);
		}
		if (item is Solution solution)
		{
			success = RenameSolution(solution, newTitle);
		}
		if (success)
		{
			_messageBroker.Raise(new SolutionItemRenamedMessage(item, oldName, oldId));
		}
		return success;
	}

	private bool RenameFile(FileAsset file, string newTitle)
	{
		// File and folder logs use the Id as the old name and the item's own string form as the
		// new one, while project and solution logs use Name and the requested title.
		string oldName = file.Id;
		if (!_fileRepository.RenameFile(file, newTitle))
		{
			return false;
		}
		_logger.Log($"Renamed file '{oldName}' to '{file}'.");
		return true;
	}

	private bool RenameFolder(FolderAsset folder, string newTitle)
	{
		string oldName = folder.Id;
		if (!_folderRepository.RenameFolder(folder, newTitle))
		{
			return false;
		}
		_logger.Log($"Renamed folder '{oldName}' to '{folder}'.");
		return true;
	}

	private bool RenameProject(Project project, string newTitle)
	{
		string oldName = project.Name;
		if (!_projectRepository.RenameProject(project, newTitle))
		{
			return false;
		}
		_logger.Log($"Renamed project '{oldName}' to '{newTitle}'.");
		return true;
	}

	private bool RenameSolution(Solution solution, string newTitle)
	{
		string oldName = solution.Name;
		if (!_solutionRepository.RenameSolution(solution, newTitle))
		{
			return false;
		}
		_logger.Log($"Renamed solution '{oldName}' to '{newTitle}'.");
		return true;
	}
}
