/*
 * Creates, deletes and edits notes by handing each call to the shared item creator, remover and
 * modifier.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Managers;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.WorkflowRoutines;

internal class NoteManager : INoteManager
{
    private readonly IWorkflowItemCreator _creater;
    private readonly IWorkflowItemRemover _remover;
    private readonly IWorkflowItemModifier _modifier;

    public NoteManager(IWorkflowItemCreator creator, IWorkflowItemRemover remover, IWorkflowItemModifier modifier)
    {
        _creater = creator;
        _remover = remover;
        _modifier = modifier;
    }

    public Note CreateNote(Entities.Workflow.Workflow workflow, Point position)
    {
        // Places the note at the workflow root with "Note" as the desired name, which the naming
        // scope may change to keep it unique.
        return _creater.CreateRootItem<Note>(workflow, position, "Note");
    }

    public void DeleteNote(Note note)
    {
        _remover.Remove(note);
    }

    public void SetText(Note note, string text)
    {
        // The text is set by property name through the modifier rather than written directly on
        // the note.
        _modifier.SetValue(note, nameof(note.Text), text);
    }
}
