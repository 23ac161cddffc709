/*
 * Builds and edits form workflow items: a form holds sections, and each section holds fields.
 * Field edits are passed on to a field manager. Changes made directly here, such as binding a
 * class and adding, removing or moving sections, are recorded in the workflow's undo manager and
 * logged. Each undo unit's action performs the inverse change by calling back into these same
 * methods, so running an undo records a new unit that redoes the change. Moving a section also
 * reorders the form's outputs to follow the new field order.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

class FormManager : IFormManager
{
	private readonly IWorkflowItemCreator _creator;
	private readonly IWorkflowItemModifier _modifier;
	private readonly IMobileWorkflowItemRemover _remover;
	private readonly IFieldManager _fieldManager;
	private readonly INamingScopeManager _namingScopeManager;
	private readonly IAttributeLocator _attributeLocator;
	private readonly IMessageBroker _broker;
	private readonly IWorkflowLogger _logger;

	public FormManager(
		IWorkflowItemCreator creator,
		IWorkflowItemModifier modifier,
		IMobileWorkflowItemRemover remover,
		IFieldManager fieldManager,
		INamingScopeManager namingScopeManager,
		IAttributeLocator attributeLocator,
		IMessageBroker broker,
		IWorkflowLogger logger)
	{
		_creator = creator;
		_modifier = modifier;
		_remover = remover;
		_fieldManager = fieldManager;
		_namingScopeManager = namingScopeManager;
		_attributeLocator = attributeLocator;
		_broker = broker;
		_logger = logger;
	}

	public Form CreateForm(Workflow workflow, Point position)
	{
		var action = _creator.CreateRootItem<Form>(workflow, position, "Form");

		// A new form starts with one section holding one field, each named within its naming
		// scope; this method adds no undo unit itself.
		var section = new Section(action);
		action.Sections.Add(section);
		section.Name = _namingScopeManager.ApplyNamingScope(section, "Section");

		var field = new Field(section);
		section.Fields.Add(field);
		field.Name = _namingScopeManager.ApplyNamingScope(field, "Field");

		return action;
	}

	public void SetClass(Form form, DomainClass binding)
	{
		var currentClass = form.Binding;
		
		// Binding the class already bound does nothing, so no undo unit or log entry is made.
		if(currentClass == binding)
		{
			return;
		}

		form.Binding = binding;

		// Each field's attribute is replaced by the equivalent attribute located on the new class,
		// so fields keep matching attributes after rebinding.
		form.Fields.ToList().ForEach(f => f.Attribute = _attributeLocator.LocateEquivalentAttribute(f.Attribute, binding));

		// Undo rebinds the previous class, which relocates the attributes again and records its
		// own unit for redo.
		form.Workflow.UndoManager.Add(
				new UndoUnit(
					Routines.Properties.Translations.SetClass,
					() => SetClass(form, currentClass)));
		_logger.Log(form, $"Set binding of form '{form}' from '{currentClass}' to '{binding}'.");
	}

	public void DeleteForm(Form form)
	{
		_remover.Remove(form);
	}

	public Section CreateSection(Form form)
	{
		var section = new Section(form);
		form.Sections.Add(section);
		section.Name = _namingScopeManager.ApplyNamingScope(section, "Section");

		var field = new Field(section);
		section.Fields.Add(field);
		field.Name = _namingScopeManager.ApplyNamingScope(field, "Field");

		// Undo detaches the same section object rather than deleting it, so the redo unit that
		// RemoveSection records can add it back unchanged.
		form.Workflow.UndoManager.Add(
			new UndoUnit(
				Routines.Properties.Translations.CreateSection,
				() => this.RemoveSection(form, section)));
		_logger.Log(form, $"Created new section '{section}' for form '{form}'.");

		return section;
	}

	/// <summary>
	/// Reached only from undo units, as is RemoveSection; the two re-add and detach one section
	/// object, each recording the other as its undo.
	/// </summary>
	private void AddSection(Form form, Section section)
	{
		form.Sections.Add(section);

		form.Workflow.UndoManager.Add(
			new UndoUnit(
				Routines.Properties.Translations.CreateSection,
				() => this.RemoveSection(form, section)));
		_logger.Log(form, $"Added section '{section}' to form '{form}'.");
	}

	private void RemoveSection(Form form, Section section)
	{
		form.Sections.Remove(section);

		form.Workflow.UndoManager.Add(
			new UndoUnit(
				Routines.Properties.Translations.CreateSection,
				() => this.AddSection(form, section)));

		_broker.Raise(new WorkflowItemsRemovedMessage([section]));
		_logger.Log(form, $"Removed section '{section}' from form '{form}'.");
	}

	public void RenameSection(Section section, string text)
	{
		_modifier.Rename(section, text);
	}

	public void MoveSection(Form form, int oldIndex, int newIndex)
	{
		// An equal pair of indexes, or either index out of range, ends the call with no undo unit.
		// For example, with 3 sections a move from 1 to 3 is ignored.
		if (oldIndex == newIndex)
		{
			return;
		}

		if (oldIndex < 0 || oldIndex >= form.Sections.Count)
		{
			return;
		}

		if (newIndex < 0 || newIndex >= form.Sections.Count)
		{
			return;
		}

		var section = form.Sections[oldIndex];

		form.Sections.Move(oldIndex, newIndex);
		// After the section moves, each of its fields has its output moved to match the new field
		// order. When moving down, the fields are handled last-first. For example, take outputs
		// [a1, a2, b] with section A (a1, a2) moved below B. Handling a2 first moves it 1→2,
		// giving [a1, b, a2], and then a1 moves 0→1, giving [b, a1, a2]. In forward order a1 would
		// move first and end up behind a2.
		var fields = section.Fields.ToList();
		if (newIndex > oldIndex)
		{
			fields.Reverse();
		}
		fields.ForEach(f => MoveOutput(f));
		
		// Undo makes the reverse move by swapping the two indexes.
		form.Workflow.UndoManager.Add(
			new UndoUnit(
				Routines.Properties.Translations.MoveSection,
				() => MoveSection(form, newIndex, oldIndex)));
		_logger.Log(form, $"Moved section '{section}' in form '{form}' from position {oldIndex} to position {newIndex}.");
	}

	/// <summary>
	/// Public deletion goes through the shared remover; RemoveSection is used only by undo units.
	/// </summary>
	public void DeleteSection(Section section)
	{
		_remover.Remove(section);
	}

	private void MoveOutput(Field field)
	{
		// Only a field's first output is moved; a field without outputs is skipped.
		var output = field.Outputs.FirstOrDefault();

		if (output == null)
		{
			return;
		}

		var oldIndex = field.Form.Outputs.IndexOf(output);
		// The target index is the field's position among the form's fields that have any output.
		// For example, if only the 1st and 3rd fields have outputs, the 3rd field's output goes to
		// index 1.
		var newOutputIndex = field.Form
			.Fields
			.Where(f => f.Outputs.Any())
			.ToList()
			.IndexOf(field);

		field.Form.Outputs.Move(oldIndex, newOutputIndex);
	}

	/// <summary>
	/// Field operations from here on are passed straight to the field manager; this class adds no
	/// undo unit or log entry for them.
	/// </summary>
	public IEnumerable<Field> CreateFields(Section section, IEnumerable<ComplexAttribute> attributes)
	{
		return _fieldManager.CreateFields(section, attributes);
	}

	public void RenameField(Field field, string text)
	{
		_fieldManager.RenameField(field, text);
	}

	public void SetAttribute(Field field, ComplexAttribute attribute)
	{
		_fieldManager.SetAttribute(field, attribute);
	}

	public void SetFieldWidth(Field field, int width)
	{
		_fieldManager.SetFieldWidth(field, width);
	}

	public void SetHandleChange(Field field, bool handleChange)
	{
		_fieldManager.SetHandleChange(field, handleChange);
	}

	public void SetHasCustomAction(Field field, bool hasCustomAction)
	{
		_fieldManager.SetHasCustomAction(field, hasCustomAction);
	}

	public void MoveField(Field field, Section section, int index)
	{
		_fieldManager.MoveField(field, section, index);
	}

	public void DeleteField(Field field)
	{
		_fieldManager.DeleteField(field);
	}
}
