using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// One tab of a <see cref="TabBar"/>; its outgoing edge leads to the view it shows.
/// </summary>
public class Tab : WebWorkflowItem, ITab
{
    private TabMode _mode;
    private FontAwesomeIcon _tabIcon;
    private ComplexAttribute _childList;
    private ComplexAttribute _targetReference;

    public Tab(TabBar tabBar) : base(tabBar.Workflow)
    {
        TabBar = tabBar;
    }

    public TabBar TabBar { get; }

    public override string Icon => "TabIcon";

    public TabMode Mode
    {
        get => _mode;
        set => SetPersistentProperty(ref _mode, value);
    }

    /// <summary>
    /// The icon shown on the tab; Icon is the designer icon.
    /// </summary>
    public FontAwesomeIcon TabIcon
    {
        get => _tabIcon;
        set => SetPersistentProperty(ref _tabIcon, value);
    }

    public ComplexAttribute ChildList
    {
        get => _childList;
        set => SetPersistentProperty(ref _childList, value);
    }

    /// <summary>
    /// The attribute of the child list's class that refers back to the entity of the tab bar.
    /// </summary>
    public ComplexAttribute TargetReference
    {
        get => _targetReference;
        set => SetPersistentProperty(ref _targetReference, value);
    }
}
