/*
 * A workflow node holding a list of Button menu items, sized 120 by 100 by default. The items are
 * appended to the base Items, and their changes go to Items_CollectionChanged.
 */
using System.Collections;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities
{
    public class ContextMenu : WebWorkflowItem, IHaveChildren
    {
        public ContextMenu(Core.Entities.Workflow.Workflow workflow) : base(workflow)
        {
            MenuItems = [];
            Size = new Size(120, 100);
            MenuItems.CollectionChanged += Items_CollectionChanged;
        }

        public override string Icon => "ContextMenuIcon";

        public ObservableCollection<Button> MenuItems { get; }

        public override IEnumerable<WorkflowItem> Items => base.Items.Concat<WorkflowItem>(MenuItems);

        public IList GetChildContainer(WorkflowItem item)
        {
            // Only Buttons go into MenuItems; other items get null.
            return item is Button ? MenuItems : null;
        }
    }
}
