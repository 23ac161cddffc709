/*
 * Declares the tab bar's life cycle and class binding, and the editing of its tabs. Each tab can
 * be renamed, given a mode, an icon and a child list attribute, moved to another index within its
 * bar, and deleted.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface ITabBarManager
{
    // Creation and deletion
    TabBar CreateTabBar(Workflow workflow, Point position);
    void SetClass(TabBar tabBar, DomainClass binding);
    void DeleteTabBar(TabBar tabBar);

    // Tab
    Tab CreateTab(TabBar tabBar);
    void RenameTab(Tab tab, string text);
    void SetMode(Tab tab, TabMode tabMode);
    void SetChildList(Tab tab, ComplexAttribute childList);
    void SetIcon(Tab tab, FontAwesomeIcon icon);
    void MoveTab(TabBar tabBar, int oldIndex, int newIndex);
    void DeleteTab(Tab tab);
}
