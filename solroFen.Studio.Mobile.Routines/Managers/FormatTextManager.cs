/*
 * Builds and edits format text actions, which keep a list of format strings alongside a list of
 * inputs. Each string created here gets one input, tied to it through the input's workflow item.
 * Adding, removing and moving a string change both lists together. Each such change records an
 * undo unit whose action makes the inverse change by calling back into these methods, and then
 * logs the change. Deletion and inline values are handed to the shared remover and modifier
 * services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Routines.Managers;

class FormatTextManager : IFormatTextManager
{
	private readonly IWorkflowItemCreator _creator;
	private readonly IWorkflowItemModifier _modifier;
	private readonly IMobileWorkflowItemRemover _remover;
	private readonly INamingScopeManager _namingScopeManager;
	private readonly INameGenerator _nameGenerator;
	private readonly IMessageBroker _broker;
	private readonly IWorkflowLogger _logger;

	public FormatTextManager(
		IWorkflowItemCreator creator,
		IWorkflowItemModifier modifier,
		IMobileWorkflowItemRemover remover,
		INamingScopeManager namingScopeManager,
		INameGenerator nameGenerator,
		IMessageBroker broker,
		IWorkflowLogger logger)
	{
		_creator = creator;
		_modifier = modifier;
		_remover = remover;
		_namingScopeManager = namingScopeManager;
		_nameGenerator = nameGenerator;
		_broker = broker;
		_logger = logger;
	}

	public FormatText CreateFormatText(Workflow workflow, Point position)
	{
		var action = _creator.CreateRootItem<FormatText>(workflow, position, "FormatText");
		// The first string's input is named in1 directly, while later strings get generated names;
		// no undo unit is recorded here.
		var firstString = new FormatString(action);
		action.Strings.Add(firstString);
		firstString.Name = _namingScopeManager.ApplyNamingScope(firstString, "String");
		var input = new Input(firstString, "in1", Translations.FormatStringInputDescription);
		action.Inputs.Add(input);
		return action;
	}

	public void DeleteFormatText(FormatText action)
	{
		_remover.Remove(action);
	}

	public FormatString CreateString(FormatText action)
	{
		var formatString = new FormatString(action);

		action.Strings.Add(formatString);
		formatString.Name = _namingScopeManager.ApplyNamingScope(formatString, "String");

		// The input name is generated from the in prefix so that it is unique among the current
		// input names.
		var inputName = _nameGenerator.GenerateUniqueNameAlwaysUsingNumbers("in", action.Inputs.Select(i => i.Name));
		var input = new Input(formatString, inputName, Translations.FormatStringInputDescription);
		action.Inputs.Add(input);

		// The string and its input are captured together, so undo removes both and the following
		// redo puts back the same objects.
		action.Workflow.UndoManager.Add(new UndoUnit(Routines.Properties.Translations.CreateString, () => RemoveFormatString(formatString, action, input)));
		_logger.Log(action, $"Created new string '{formatString}' for format text action '{action}'.");

		return formatString;
	}

	private void AddFormatString(FormatString formatString, FormatText action, Input input)
	{
		action.Strings.Add(formatString);
		action.Inputs.Add(input);

		action.Workflow.UndoManager.Add(new UndoUnit(Routines.Properties.Translations.CreateString, () => RemoveFormatString(formatString, action, input)));
		_logger.Log(formatString, $"Added string '{formatString}' to format text action '{action}'.");
	}

	private void RemoveFormatString(FormatString formatString, FormatText action, Input input)
	{
		// Both lists are trimmed so that no input is left pointing at a removed string.
		action.Strings.Remove(formatString);
		action.Inputs.Remove(input);

		action.Workflow.UndoManager.Add(new UndoUnit(Routines.Properties.Translations.CreateString, () => this.AddFormatString(formatString, action, input)));

		_broker.Raise(new WorkflowItemsRemovedMessage([formatString]));
		_logger.Log(formatString, $"Removed string '{formatString}' from format text action '{action}'.");
	}

	public void SetValue(FormatString formatString, string value)
	{
		_modifier.SetValue(formatString, nameof(FormatString.InlineValue), value);
	}

	public void MoveString(FormatText action, int oldIndex, int newIndex)
	{
		// An equal pair of indexes, or either index out of range, ends the call with no undo unit
		// or log entry.
		if (oldIndex == newIndex)
		{
			return;
		}

		if (oldIndex < 0 || oldIndex >= action.Strings.Count)
		{
			return;
		}

		if (newIndex < 0 || newIndex >= action.Strings.Count)
		{
			return;
		}

		var formatString = action.Strings[oldIndex];

		action.Strings.Move(oldIndex, newIndex);
		// The string's input follows it to the same index, which keeps the inputs in string order.
		MovePort(action, newIndex);
		
		action.Workflow.UndoManager.Add(new UndoUnit(Routines.Properties.Translations.MoveString, () => MoveString(action, newIndex, oldIndex)));
		_logger.Log(action, $"Moved string '{formatString}' in format text action '{action}' from position {oldIndex} to position {newIndex}.");
	}

	private void MovePort(FormatText action, int newIndex)
	{
		// The moved string is read at its new index, and its input is moved there too, since
		// newInputIndex equals newIndex; if the string has no input, the inputs are left as they
		// are. For example, strings [s1, s2, s3] with inputs [i1, i2, i3], moved 0→2, become [s2,
		// s3, s1], and i1 moves 0→2 to give [i2, i3, i1].
		var formatString = action.Strings[newIndex];
		var port = action.Inputs.FirstOrDefault(i => i.WorkflowItem == formatString);

		if (port == null)
		{
			return;
		}

		var oldIndex = action.Inputs.IndexOf(port);
		var newInputIndex = action.Strings.IndexOf(formatString);

		action.Inputs.Move(oldIndex, newInputIndex);
	}

	public void DeleteString(FormatString formatString)
	{
		_remover.Remove(formatString);
	}
}
