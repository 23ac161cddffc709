/*
 * Placeholder tree node with the empty icon and the translated empty label.
 */
using solroFen.Studio.Core.Contract.Resources;

namespace solroFen.Studio.Web.Controls.Routes
{
    class EmptyNodeViewModel : NodeViewModel
    {
        public override string Icon => "EmptyIcon";

        public EmptyNodeViewModel()
        {
            Name = Translations.Empty;
        }
    }
}
