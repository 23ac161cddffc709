using System.Collections;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Leads to an <see cref="Entities.Endpoint"/> (or along its outgoing edge) in the given mode;
/// its setters preset attributes of the target entity.
/// </summary>
public class Route : WebWorkflowItem, IHaveChildren
{
    private Endpoint _endpoint;
    private RouteMode _routeMode;
    private DomainAttribute _handleAttribute;
    private DisplayMode _displayMode;

    public Route(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        Size = new Size(120, 30);
        Setters.CollectionChanged += Items_CollectionChanged;
    }

    public override string Icon => "RouteIcon";

    public ObservableCollection<Setter> Setters { get; } = [];

    public override IEnumerable<WorkflowItem> Items => base.Items.Concat(Setters);

    public Endpoint Endpoint
    {
        get => _endpoint;
        set => SetPersistentProperty(ref _endpoint, value);
    }

    public RouteMode RouteMode
    {
        get => _routeMode;
        set => SetPersistentProperty(ref _routeMode, value);
    }

    /// <summary>
    /// The attribute of the selected entity whose value the route opens (mode RouteToHandle).
    /// </summary>
    public DomainAttribute HandleAttribute
    {
        get => _handleAttribute;
        set => SetPersistentProperty(ref _handleAttribute, value);
    }

    public DisplayMode DisplayMode
    {
        get => _displayMode;
        set => SetPersistentProperty(ref _displayMode, value);
    }

    /// <summary>
    /// Only setters have a container here. Anything else gives null.
    /// </summary>
    public IList GetChildContainer(WorkflowItem item) => item is Setter ? Setters : null;
}
