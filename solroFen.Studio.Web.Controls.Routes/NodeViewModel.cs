/*
 * Base for tree nodes; each subclass supplies the icon key it shows.
 */
using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Web.Controls.Routes
{
    public abstract class NodeViewModel : HierarchyObject<NodeViewModel>
    {
        public abstract string Icon { get; }
    }
}
