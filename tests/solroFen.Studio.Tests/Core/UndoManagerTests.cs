using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Tests.Core;

public class UndoManagerTests
{
    /// <summary>
    /// Moves an item the way the workflow routines do: set the persistent property, then record
    /// the inverse move as an undo unit.
    /// </summary>
    private static void Move(WorkflowItem item, Point position)
    {
        var old = item.Position;
        item.Position = position;
        item.Workflow.UndoManager.Add(new UndoUnit("Move", () => Move(item, old)));
    }

    [Fact]
    public void UndoesAndRedoesAGroupOfChangesAndKnowsTheSavedState()
    {
        var solution = new Solution("/tmp/S/S.wfs", "S", new Workspace());
        var project = new Project("P/P.pmproj", "P", solution);
        var file = new FileAsset("Main.mwf", "Main.mwf", project);
        var workflow = new Workflow(file);
        var note = new Note(workflow) { Position = new Point(10, 10) };
        workflow.Items.Add(note);
        var editor = new WorkflowEditor(file) { Workflow = workflow };
        var undo = workflow.UndoManager;

        // The persistent change of the note reaches the editor through the change observers.
        Assert.False(editor.IsModified);
        undo.StartGroup();
        Move(note, new Point(20, 20));
        Move(note, new Point(30, 40));
        Assert.True(undo.FinishGroup("Move twice"));
        Assert.True(editor.IsModified);
        Assert.False(undo.IsOriginal);

        // One undo reverts the whole group and returns to the saved state.
        undo.Undo();
        Assert.Equal(new Point(10, 10), note.Position);
        Assert.True(undo.IsOriginal);
        Assert.False(editor.IsModified);
        Assert.False(undo.CanUndo);
        Assert.True(undo.CanRedo);

        // One redo replays the group; saving there makes it the new saved state.
        undo.Redo();
        Assert.Equal(new Point(30, 40), note.Position);
        Assert.True(editor.IsModified);
        editor.IsModified = false;
        Assert.True(undo.IsOriginal);

        undo.Undo();
        Assert.Equal(new Point(10, 10), note.Position);
        Assert.True(editor.IsModified);
        undo.Redo();
        Assert.False(editor.IsModified);
    }
}
