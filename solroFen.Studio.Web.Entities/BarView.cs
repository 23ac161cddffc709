/*
 * Abstract bound view that owns Button children; their collection changes go to
 * Items_CollectionChanged, and they are appended to the base Items.
 */
using System.Collections;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities
{
    public abstract class BarView : DataboundView, IHaveChildren
    {
        public BarView(Core.Entities.Workflow.Workflow workflow) : base(workflow)
        {
            Buttons = [];
            Buttons.CollectionChanged += Items_CollectionChanged;
        }

        public virtual IList GetChildContainer(WorkflowItem item)
        {
            // Only Button items get a container; any other item type yields null.
            return item is Button ? Buttons : null;
        }

        public ObservableCollection<Button> Buttons { get; }

        public override IEnumerable<WorkflowItem> Items => base.Items.Concat(Buttons);
    }
}
