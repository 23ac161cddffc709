using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// A Fiori UI element that displays a tree view
/// </summary>
public class TreeView : MobileView
{
    public TreeView(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        // Default designer size is 250 by 150.
        Size = new Size(250, 150);
    }

    public override string Icon => "TreeViewIcon";
}
