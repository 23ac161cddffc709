/*
 * Saves editors through the default editor manager for their file, either a given editor or the
 * last focused document when that document is an editor. Unmodified editors, and files with no
 * default manager, are left unsaved without error.
 */
namespace solroFen.Studio.Core.SolutionRoutines;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

public class SaveEditorRoutine : IEditorSaver
{
	private readonly IEditorManagerRepository _editorManager;
	private readonly IDocumentPresenter _documentPresenter;
	private readonly ILogger _logger;

	public SaveEditorRoutine(IEditorManagerRepository editorManager, IDocumentPresenter documentPresenter, ILogger logger)
	{
		_editorManager = editorManager;
		_documentPresenter = documentPresenter;
		_logger = logger;
	}

	/// <summary>
	/// No focused document, or one that is not an Editor, gives false, so this is true only for a
	/// modified editor.
	/// </summary>
	public bool CanSaveLastActiveEditor()
	{
		var editor = _documentPresenter.GetLastFocusedDocument() as Editor;
		if (editor is null)
		{
			return false;
		}
		return editor.IsModified;
	}

	public void SaveLastActiveEditor()
	{
		var editor = _documentPresenter.GetLastFocusedDocument() as Editor;
		if (editor is null)
		{
			return;
		}
		SaveEditor(editor);
	}

	public void SaveEditor(Editor editor)
	{
		if (!editor.IsModified)
		{
			return;
		}
		// With no default manager the method returns silently and the editor stays modified.
		var editorManager = _editorManager.GetDefaultEditorManagerForFile(editor.File);
		if (editorManager is null)
		{
			return;
		}
		editorManager.Save(editor);
		_logger.Log($"Saved editor '{editor.File}'.");
	}
}
