using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Turns workflow items into the text the editor puts on the clipboard and pastes such text back
/// into a workflow. Removing and adding go through the item manager, so a cut and a paste are
/// each undone in one step; the label given to the constructor names the undo step of a paste.
/// </summary>
public class WorkflowClipboard
{
    private readonly IWorkflowItemBaseManager _itemManager;
    private readonly IWorkflowRepository _repository;
    private readonly string _pasteLabel;

    public WorkflowClipboard(IWorkflowItemBaseManager itemManager, IWorkflowRepository repository, string pasteLabel)
    {
        _itemManager = itemManager;
        _repository = repository;
        _pasteLabel = pasteLabel;
    }

    public string Copy(IEnumerable<WorkflowItem> items)
    {
        return _repository.SaveWorkflowItems(items.ToArray());
    }

    /// <summary>
    /// The items are serialized before they are removed, while they are still connected.
    /// </summary>
    public string Cut(IEnumerable<WorkflowItem> items)
    {
        var array = items.ToArray();
        var text = _repository.SaveWorkflowItems(array);
        _itemManager.RemoveRange(array);
        return text;
    }

    /// <summary>
    /// Adds the items the text holds to the workflow. The top-level items keep their layout, with
    /// the top-left corner of all of them at <paramref name="position"/>; items that belong to a
    /// parent keep their position. Returns the items that were added.
    /// </summary>
    public WorkflowItem[] Paste(string text, Workflow workflow, Point position)
    {
        var results = _repository.LoadWorkflowItems(text, workflow);
        var topLevel = results.Where(r => r.Parent is null).Select(r => r.Item).ToArray();
        if (results.Length == 0)
        {
            return [];
        }

        var left = topLevel.Length == 0 ? 0 : topLevel.Min(i => i.Position.X);
        var top = topLevel.Length == 0 ? 0 : topLevel.Min(i => i.Position.Y);

        workflow.UndoManager.StartGroup();
        foreach (var result in results)
        {
            var item = result.Item;
            var itemPosition = result.Parent is null
                ? new Point(position.X + item.Position.X - left, position.Y + item.Position.Y - top)
                : item.Position;
            _itemManager.AddItem(item, result.Parent!, itemPosition);
        }

        workflow.UndoManager.FinishGroup(_pasteLabel);

        var allItems = workflow.AllItems.ToHashSet();
        return results.Select(r => r.Item).Where(allItems.Contains).ToArray();
    }
}
