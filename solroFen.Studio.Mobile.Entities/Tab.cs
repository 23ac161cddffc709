/*
 * A single tab created for a TabBar and placed in that bar's workflow. It stores a TabMode, a Font
 * Awesome TabIcon and a ChildList attribute, all persistent. TabIcon is separate from Icon, the
 * fixed designer key "TabIcon".
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Interfaces;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents single tab on a <see cref="TabBar"/>.
/// </summary>
public class Tab : MobileWorkflowItem, ITab
{
    private TabMode _mode;
    private FontAwesomeIcon _tabIcon;
    private ComplexAttribute _childList;

    /// <summary>
    /// Reads tabBar.Workflow for the base constructor, so a null tabBar fails at once.
    /// </summary>
    public Tab(TabBar tabBar) : base(tabBar.Workflow)
    {
        TabBar = tabBar;
    }

    /// <summary>
    /// Returns the <see cref="TabBar"/> of this object.
    /// </summary>
    public TabBar TabBar { get; }

    public override string Icon => "TabIcon";

    public TabMode Mode
    {
        get => _mode;
        set => SetPersistentProperty(ref _mode, value);
    }

    public FontAwesomeIcon TabIcon
    {
        get => _tabIcon;
        set => SetPersistentProperty(ref _tabIcon, value);
    }

    #region ITab Implementation

    /// <summary>
    /// Matches Page.ChildList, so tabs and pages both satisfy ITab.
    /// </summary>
    public ComplexAttribute ChildList
    {
        get => _childList;
        set => SetPersistentProperty(ref _childList, value);
    }

    #endregion
}
