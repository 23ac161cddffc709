/*
 * Tree node for a web view, taking its name and icon from the view. A tab bar gets one child node
 * per tab in tab order, and a form is flagged through IsForm.
 */
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Controls.Routes
{
    public class ViewNodeViewModel : NodeViewModel
    {
        public bool IsForm { get; set; }
        public override string Icon { get; }

        public ViewNodeViewModel(WebView view)
        {
            Name = view.Name;

            Icon = view.Icon;

            if (view is TabBar tabbar)
            {
                foreach (var tab in tabbar.Tabs)
                {
                    Items.Add(new TabNodeViewModel(tab));
                }
            }
            else if (view is Form)
            {
                IsForm = true;
            }
        }
    }
}
