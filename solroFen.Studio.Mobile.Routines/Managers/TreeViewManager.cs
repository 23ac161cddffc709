/*
 * Creates tree views as root items of a workflow and deletes them again. Each call is passed
 * straight to the injected creator or remover, and no state is kept between calls.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

/// <summary>
/// Implementation of the <see cref="ITreeViewManager"/>.
/// </summary>
/// <param name="creator">The workflow item creator.</param>
/// <param name="remover">The workflow item remover.</param>
internal class TreeViewManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover) : ITreeViewManager
{
    private readonly IWorkflowItemCreator _creator = creator;
    private readonly IMobileWorkflowItemRemover _remover = remover;

    /// <inheritdoc/>
    public TreeView CreateTreeView(Workflow workflow, Point position)
    {
        return _creator.CreateRootItem<TreeView>(workflow, position, "TreeView");
    }

    /// <inheritdoc/>
    public void DeleteTreeView(TreeView treeView)
    {
        // Deletion is left entirely to the mobile remover; this manager does no extra work around
        // it.
        _remover.Remove(treeView);
    }
}
