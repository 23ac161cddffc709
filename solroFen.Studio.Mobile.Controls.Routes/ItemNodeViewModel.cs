using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Controls.Routes;

/// <summary>
/// A view, action or menu of a workflow that a route can point to.
/// </summary>
public class ItemNodeViewModel : NodeViewModel
{
    public ItemNodeViewModel(MobileRootWorkflowItem item)
    {
        Name = item.Name;
        Icon = item.Icon;
        IsView = item is MobileView;
    }

    public override string Icon { get; }

    public bool IsView { get; }
}
