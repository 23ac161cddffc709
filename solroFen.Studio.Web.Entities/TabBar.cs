using System.Collections;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// A bound view that shows its entity on several <see cref="Tab"/>s.
/// </summary>
public class TabBar : DataboundView, IHaveChildren
{
    public TabBar(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        Tabs = [];
        Size = new Size(250, 75);
        Tabs.CollectionChanged += Items_CollectionChanged;
    }

    public override string Icon => "TabBarIcon";

    public ObservableCollection<Tab> Tabs { get; }

    public override IEnumerable<WorkflowItem> Items => base.Items.Concat(Tabs);

    /// <summary>
    /// Only tabs have a container here. Anything else gives null.
    /// </summary>
    public IList GetChildContainer(WorkflowItem item) => item is Tab ? Tabs : null;
}
