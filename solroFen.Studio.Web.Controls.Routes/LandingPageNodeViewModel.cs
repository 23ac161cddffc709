/*
 * Tree node for a landing page, labelled with its name and shown with the HTML file icon.
 */
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Controls.Routes
{
    class LandingPageNodeViewModel : NodeViewModel
    {
        public override string Icon => "HtmlFileIcon";

        public LandingPageNodeViewModel(LandingPage landingPage)
        {
            Name = landingPage.Name;
        }
    }
}
