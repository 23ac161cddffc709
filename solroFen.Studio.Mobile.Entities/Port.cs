using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents the abstract base class for all ports of an action.
/// </summary>
public abstract class Port : ObservableObject
{
    private string _name;
    private string _description;
    private PortType _type;

    /// <summary>
    /// The owner is fixed for the port's lifetime. Type defaults to PortType.Any when omitted.
    /// </summary>
    public Port(MobileWorkflowItem workflowItem, string name, string description, PortType type = PortType.Any)
    {
        WorkflowItem = workflowItem;
        _name = name;
        _type = type;
        _description = description;
    }

    /// <summary>
    /// Returns the <see cref="WorkflowItem" /> of this object.
    /// </summary>
    public MobileWorkflowItem WorkflowItem { get; }

    public string Name
    {
        get => _name;
        // Name, Description and Type go through SetProperty, while entity properties go through
        // SetPersistentProperty.
        set => SetProperty(ref _name, value);
    }


    public string Description
    {
        get => _description;
        set => SetProperty(ref _description, value);
    }


    public PortType Type
    {
        get => _type;
        set => SetProperty(ref _type, value);
    }

    /// <summary>
    /// A null Name gives an empty string.
    /// </summary>
    public override string ToString() => Name ?? "";
}
