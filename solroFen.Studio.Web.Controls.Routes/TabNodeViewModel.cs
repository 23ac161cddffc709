/*
 * Leaf tree node for one tab of a tab bar, named after that tab.
 */
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Controls.Routes
{
    public class TabNodeViewModel : NodeViewModel
    {
        public override string Icon => "TabIcon";

        public TabNodeViewModel(Tab tabItem)
        {
            Name = tabItem.Name;
        }
    }
}
