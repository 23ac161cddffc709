using System.Collections;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// A bound view that leads through its <see cref="Page"/>s one after another.
/// </summary>
public class Wizard : DataboundView, IHaveChildren
{
    public Wizard(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        Pages = [];
        Size = new Size(250, 75);
        Pages.CollectionChanged += Items_CollectionChanged;
    }

    public override string Icon => "WizardIcon";

    public ObservableCollection<Page> Pages { get; }

    public override IEnumerable<WorkflowItem> Items => base.Items.Concat(Pages);

    /// <summary>
    /// Only pages have a container here. Anything else gives null.
    /// </summary>
    public IList GetChildContainer(WorkflowItem item) => item is Page ? Pages : null;
}
