/*
 * Edits tab bars in a workflow. The bar is bound to a domain class, and each tab gets a name, a
 * mode, an icon, a child-list attribute and a target-reference attribute. Tabs are reordered by
 * index within their bar.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface ITabBarManager
{
    TabBar CreateTabBar(Workflow workflow, Point position);

    void SetClass(TabBar tabBar, DomainClass binding);

    void DeleteTabBar(TabBar tabBar);

    Tab CreateTab(TabBar tabBar);
    
    void Rename(Tab tab, string text);

    void SetMode(Tab tab, TabMode tabMode);

    void SetIcon(Tab tab, FontAwesomeIcon icon);

    void SetChildList(Tab tab, ComplexAttribute childList);

    void SetTargetReference(Tab tab, ComplexAttribute targetReference);

    void MoveTab(TabBar tabBar, int oldIndex, int newIndex);

    void DeleteTab(Tab tab);
}
