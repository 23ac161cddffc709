/*
 * Manages the title elements of a form: it creates, reorders and deletes them and sets each
 * element's type, static text and bound attribute. Creating and moving elements edits form.Title
 * directly and adds undo units whose actions call the reverse helper. That helper registers the
 * opposite step in turn, so each change can be reversed repeatedly. The setters go through the
 * item modifier and deletion goes through the remover.
 */
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Routines.Properties;

namespace solroFen.Studio.Web.Routines.Managers;

internal class TitleElementManager : ITitleElementManager
{
	private readonly IWorkflowItemModifier _modifier;
	private readonly IWorkflowItemRemover _remover;
	private readonly IWorkflowLogger _logger;

	public TitleElementManager(IWorkflowItemModifier modifier, IWorkflowItemRemover remover, IWorkflowLogger logger)
	{
		_modifier = modifier;
		_remover = remover;
		_logger = logger;
	}

	public void CreateTitleElement(Form form)
	{
		var titleElement = new TitleElement(form);
		form.Title.Add(titleElement);
		// Undoing a creation removes the element, and RemoveTitleElement then registers a unit
		// that adds it back.
		form.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTitleElement, () => RemoveTitleElement(form, titleElement)));
		_logger.Log(form, $"Created new title element '{titleElement}' for form '{form}'.");
	}

	/// <summary>
	/// Re-adds an element that RemoveTitleElement took out and registers the unit that removes it
	/// again.
	/// </summary>
	private void AddTitleElement(Form form, TitleElement titleElement)
	{
		form.Title.Add(titleElement);
		form.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTitleElement, () => RemoveTitleElement(form, titleElement)));
		_logger.Log(form, $"Added title element '{titleElement}' to form '{form}'.");
	}

	private void RemoveTitleElement(Form form, TitleElement titleElement)
	{
		// The element instance is kept by the closure below, so re-adding restores the same object
		// with its settings.
		form.Title.Remove(titleElement);
		form.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTitleElement, () => AddTitleElement(form, titleElement)));
		_logger.Log(form, $"Removed title element '{titleElement}' from form '{form}'.");
	}

	public void SetType(TitleElement titleElement, TitleElementType type)
	{
		_modifier.SetValue(titleElement, "Type", type);
	}

	public void SetStaticText(TitleElement titleElement, string text)
	{
		_modifier.SetValue(titleElement, "Text", text);
	}

	public void SetAttribute(TitleElement titleElement, ComplexAttribute attribute)
	{
		_modifier.SetValue(titleElement, "Attribute", attribute);
	}

	public void MoveTitleElement(Form form, int oldIndex, int newIndex)
	{
		// Equal or out-of-range indexes return silently; with 2 elements, a move from 1 to 2 is
		// ignored.
		if (oldIndex == newIndex)
			return;
		if (oldIndex < 0 || oldIndex >= form.Title.Count)
			return;
		if (newIndex < 0 || newIndex >= form.Title.Count)
			return;

		var titleElement = form.Title[oldIndex];
		form.Title.Move(oldIndex, newIndex);
		// Undo moves the element back by calling this method with the indexes swapped, which adds
		// its own undo unit.
		form.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveTitleElement, () => MoveTitleElement(form, newIndex, oldIndex)));
		_logger.Log(form, $"Moved title element '{titleElement}' in form '{form}' from position {oldIndex} to position {newIndex}.");
	}

	public void DeleteTitleElement(TitleElement titleElement)
	{
		_remover.Remove(titleElement);
	}
}
