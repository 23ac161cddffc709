/*
 * Drives the workflow editor's clipboard against a mobile workflow loaded through a full mobile
 * kernel over a temporary home. Copy and Cut turn items into text, and Paste turns that text back
 * into new items at a given point, so the text is the only thing that passes between them. The
 * tests then check the workflow's items and its undo manager. Both belong to the TemporaryHome
 * collection, so xUnit runs them one after another with the other tests of that collection.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Tests.Mobile;
using Workflow = solroFen.Studio.Core.Entities.Workflow.Workflow;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// Cut, copy and paste of the workflow editor over the workflow routines and the workflow
/// repository, with undo, on a mobile workflow.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class WorkflowEditorClipboardTests
{
    /// <summary>
    /// Returns the kernel along with the workflow, so each test resolves its managers from the same
    /// container that loaded it. The project manager is looked up by the project file name. Single
    /// fails unless the new project holds exactly one Main.mwf.
    /// </summary>
    private static async Task<(MobileServicesKernel Kernel, Workflow Workflow)> OpenWorkflowAsync(string location)
    {
        var kernel = new MobileServicesKernel();
        var solutions = kernel.Resolve<ISolutionRepository>();
        var solution = solutions.CreateSolution("Shop", location);
        kernel.Resolve<Workspace>().ActiveSolution = solution;
        var manager = kernel.Resolve<IProjectRegistryInternal>().GetProjectManagerForProject("Shop.pmproj")!;
        var project = await manager.CreateProjectAsync(new ProjectCreationResult { Name = "Shop" }, solution);
        var file = project.AllItems.OfType<FileAsset>().Single(f => f.Name == "Main.mwf");
        var workflow = (await kernel.Resolve<IMobileWorkflowRepository>().LoadWorkflowAsync(file))!;
        return (kernel, workflow);
    }

    [Fact]
    public async Task CopiedItemsArePastedAtThePositionAndCutItemsComeBackWithUndo()
    {
        using var home = new TemporaryHome();
        var (kernel, workflow) = await OpenWorkflowAsync(home.Path);
        var list = kernel.Resolve<IListManager>().CreateList(workflow, new Point(100, 100));
        var form = kernel.Resolve<IFormManager>().CreateForm(workflow, new Point(400, 150))!;
        var clipboard = new WorkflowClipboard(kernel.Resolve<IWorkflowItemBaseManager>(), kernel.Resolve<IMobileWorkflowRepository>(), "Paste Items");
        var undo = workflow.UndoManager;

        // The list sits at (100, 100) and the form at (400, 150), so the group's top-left is (100,
        // 100). Pasting at (1000, 500) shifts both items by (900, 400), which puts the form at
        // (1300, 550).
        var pasted = clipboard.Paste(clipboard.Copy([list, form]), workflow, new Point(1000, 500));

        var pastedList = Assert.Single(pasted.OfType<List>());
        var pastedForm = Assert.Single(pasted.OfType<Form>());
        // The top-left corner lands on the position; the layout of the items is kept.
        Assert.Equal(new Point(1000, 500), pastedList.Position);
        Assert.Equal(new Point(1300, 550), pastedForm.Position);
        // The pasted items are new objects with their own id and a different name, while the
        // originals stay in the workflow.
        Assert.NotEqual(list.Id, pastedList.Id);
        Assert.NotEqual(list.Name, pastedList.Name);
        Assert.Contains(pastedForm, workflow.Items);

        // One undo takes the whole paste back.
        undo.Undo();
        Assert.DoesNotContain(pastedList, workflow.Items);
        Assert.DoesNotContain(pastedForm, workflow.Items);
        Assert.Contains(list, workflow.Items);

        // Cut returns the same kind of text as Copy and removes the item as one undoable step.
        var text = clipboard.Cut([form]);
        Assert.DoesNotContain(form, workflow.Items);
        undo.Undo();
        Assert.Contains(form, workflow.Items);

        // What was cut can be pasted again.
        Assert.IsType<Form>(Assert.Single(clipboard.Paste(text, workflow, new Point(0, 0))));
    }

    [Fact]
    public async Task TextThatHoldsNoWorkflowItemsPastesNothingAndLeavesNoUndoStep()
    {
        using var home = new TemporaryHome();
        var (kernel, workflow) = await OpenWorkflowAsync(home.Path);
        var clipboard = new WorkflowClipboard(kernel.Resolve<IWorkflowItemBaseManager>(), kernel.Resolve<IMobileWorkflowRepository>(), "Paste Items");
        var items = workflow.Items.ToList();

        // Text that Paste cannot read gives an empty result rather than an exception. The item
        // list keeps its order, and the freshly loaded workflow still has nothing to undo.
        Assert.Empty(clipboard.Paste("not what the editor copied", workflow, new Point(0, 0)));

        Assert.Equal(items, workflow.Items);
        Assert.False(workflow.UndoManager.CanUndo);
    }
}
