/*
 * Declares only creating a tree view item at a point on a workflow canvas and deleting it.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface ITreeViewManager
{
    // Creation and deletion
    TreeView CreateTreeView(Workflow workflow, Point position);
    void DeleteTreeView(TreeView treeView);
}
