/*
 * Base for branching actions that keep an ordered, observable list of Case children, list them
 * after the base items, and report that list as the container for any Case.
 */
using System.Collections;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

public abstract class SwitchAction : MobileAction, IHaveChildren
{
    public SwitchAction(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        Cases = new ObservableCollection<Case>();
        // Adds and removes of cases go to the inherited change handler.
        Cases.CollectionChanged += Items_CollectionChanged;
    }

    public override string Icon => "SwitchIcon";

    public ObservableCollection<Case> Cases { get; }

    public override IEnumerable<WorkflowItem> Items => base.Items.Concat(Cases);

    public IList GetChildContainer(WorkflowItem item) => item switch
    {
        Case => Cases,
        _ => null
    };
}
