/*
 * Checks the workflow routines on an in-memory workflow: a kernel built from the internal
 * contract, messaging and workflow routines components supplies the note, creator, item and edge
 * services. One test creates notes, connects them with an edge, then moves, resizes and removes,
 * undoing and redoing after each step. Each routine both changes the workflow and records its
 * inverse on the workflow's undo manager. The closing loop can therefore unwind the whole history
 * back to an empty workflow.
 */
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal;
using solroFen.Studio.Core.Contract.Managers;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Messaging;
using solroFen.Studio.Core.WorkflowRoutines;

namespace solroFen.Studio.Tests.Core;

public class WorkflowRoutinesTests
{
    /// <summary>
    /// Each component is added to the manager before its services are registered. The logger is
    /// registered after all components and before the graph is built, and building the graph
    /// returns the resolving kernel.
    /// </summary>
    private static IApplicationKernel BuildKernel()
    {
        var registry = new MicrosoftServiceRegistry();
        var manager = new ComponentManager(registry);
        IComponent[] components = [new InternalContractComponent(), new MessagingComponent(), new WorkflowRoutinesComponent()];
        foreach (var component in components)
        {
            manager.AddComponent(component);
            manager.RegisterServices(component);
        }
        // Stands in for the status bar, the logger the shell registers last.
        registry.RegisterService<ILogger, ListLogger>();
        return registry.BuildDependencyGraph();
    }

    /// <summary>
    /// Builds the entity chain a workflow needs (solution, project, file) directly, without going
    /// through the solution repository.
    /// </summary>
    private static Workflow CreateWorkflow()
    {
        var solution = new Solution("/tmp/Demo/Demo.wfs", "Demo", new Workspace());
        var project = new Project("App/App.tproj", "App", solution);
        return new Workflow(new FileAsset("Main.mwf", "Main.mwf", project));
    }

    [Fact]
    public void CreatesMovesResizesAndRemovesItemsAndAnEdgeWithUndoAndRedo()
    {
        var kernel = BuildKernel();
        var notes = kernel.Resolve<INoteManager>();
        var creator = kernel.Resolve<IWorkflowItemCreator>();
        var items = kernel.Resolve<IWorkflowItemBaseManager>();
        var edges = kernel.Resolve<IEdgeManager>();
        var workflow = CreateWorkflow();
        var undo = workflow.UndoManager;

        // Create at the workflow root.
        var first = notes.CreateNote(workflow, new Point(10, 10));
        var second = notes.CreateNote(workflow, new Point(300, 10));
        Assert.Equal([first, second], workflow.Items);
        Assert.Equal("Note", second.Name);
        Assert.Equal(new Point(300, 10), second.Position);
        undo.Undo();
        Assert.Equal([first], workflow.Items);
        undo.Redo();
        Assert.Equal([first, second], workflow.Items);

        // An edge between both notes.
        var edge = creator.CreateRootItem<Edge>(workflow, new Point(260, 50), "Edge");
        edges.SetStartItem(edge, first);
        edges.SetEndItem(edge, second);
        Assert.Same(first, edge.StartItem);
        Assert.Same(second, edge.EndItem);
        undo.Undo();
        Assert.Null(edge.EndItem);
        undo.Redo();
        Assert.Same(second, edge.EndItem);

        // Move.
        items.MoveRange([(first, new Point(50, 60))]);
        Assert.Equal(new Point(50, 60), first.Position);
        undo.Undo();
        Assert.Equal(new Point(10, 10), first.Position);
        undo.Redo();
        Assert.Equal(new Point(50, 60), first.Position);

        // Resize.
        items.Resize(first, new Point(40, 50), new Size(400, 200));
        // Resize takes a new position and size together. On undo, the note's initial size of 250
        // by 150 comes back along with its earlier position (50, 60).
        Assert.Equal(new Size(400, 200), first.Size);
        undo.Undo();
        Assert.Equal(new Size(250, 150), first.Size);
        Assert.Equal(new Point(50, 60), first.Position);
        undo.Redo();
        Assert.Equal(new Size(400, 200), first.Size);

        // Removing a note detaches the edge; undo puts it back and reconnects it.
        items.RemoveRange([second]);
        // Removing the end note also detaches it from the edge. Undo puts the note back at its old
        // index 1 and restores the edge's end. The last undo of this block restores the note
        // before the edge is deleted.
        Assert.DoesNotContain(second, workflow.Items);
        Assert.Null(edge.EndItem);
        undo.Undo();
        Assert.Equal(1, workflow.Items.IndexOf(second));
        Assert.Same(second, edge.EndItem);
        undo.Redo();
        Assert.DoesNotContain(second, workflow.Items);
        undo.Undo();

        // Remove the edge.
        edges.DeleteEdge(edge);
        // After undo the edge is back with its start item, and redo removes it again, leaving only
        // the two notes in their order.
        Assert.DoesNotContain(edge, workflow.Items);
        undo.Undo();
        Assert.Contains(edge, workflow.Items);
        Assert.Same(first, edge.StartItem);
        undo.Redo();
        Assert.Equal([first, second], workflow.Items);

        // Undoing every step, down to the creation of the edge and the notes, empties the workflow.
        while (undo.CanUndo)
            undo.Undo();
        // Every step above was recorded, including both note creations and the edge creation, so
        // undoing until CanUndo is false leaves no items.
        Assert.Empty(workflow.Items);
    }
}
