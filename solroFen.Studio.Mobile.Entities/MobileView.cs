/*
 * Holds three named Capability children, Scanning, EntryPoints and ObjectCreation, which the
 * constructor creates and Items lists after the base items. The view keeps all three on its own
 * ChangeObserver. It hands the observer over when a capability is replaced and again whenever the
 * view's own observer is set, so a capability swapped in later sees the same changes. Title is
 * persistent, while the capabilities go through plain SetProperty.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents a view that can be displayed in the app.
/// </summary>
public abstract class MobileView : MobileRootWorkflowItem, IActivator, IRouteTarget
{
    private Capability _scan;
    private Capability _list;
    private Capability _create;

    private string _title = string.Empty;

    public MobileView(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        _scan = new Capability(this) {Name = "Scan"};
        _list = new Capability(this) {Name = "List"};
        _create = new Capability(this) {Name = "Create"};
    }

    /// <summary>
    /// Order is fixed: base items first, then Scanning, EntryPoints and ObjectCreation.
    /// </summary>
    public override IEnumerable<WorkflowItem> Items =>
        base.Items.Concat(new WorkflowItem[] { Scanning, EntryPoints, ObjectCreation });

    public override NamingScope NamingScope => NamingScope.Global;

    public string Title
    {
        get => _title;
        set => SetPersistentProperty(ref _title, value);
    }

    public Capability Scanning
    {
        get => _scan;
        set
        {
            // The observer is handed over only when SetProperty reports a change; assigning the
            // same instance again does nothing.
            if (SetProperty(ref _scan, value))
                value.ChangeObserver = ChangeObserver;
        }
    }

    public Capability EntryPoints
    {
        get => _list;
        set
        {
            if (SetProperty(ref _list, value)) value.ChangeObserver = ChangeObserver;
        }
    }

    public Capability ObjectCreation
    {
        get => _create;
        set
        {
            if (SetProperty(ref _create, value)) value.ChangeObserver = ChangeObserver;
        }
    }

    /// <summary>
    /// The base runs first, then each current capability gets the new observer.
    /// </summary>
    protected override void OnChangeObserverSet()
    {
        base.OnChangeObserverSet();
        Scanning.ChangeObserver = ChangeObserver;
        EntryPoints.ChangeObserver = ChangeObserver;
        ObjectCreation.ChangeObserver = ChangeObserver;
    }
}
