using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Presets an attribute of the entity a <see cref="Entities.Route"/> leads to.
/// </summary>
public class Setter : WebWorkflowItem, ISetter
{
    private DomainAttribute _attribute;
    private DomainAttribute _referenceAttribute;
    private string _value;

    public Setter(Route route) : base(route.Workflow)
    {
        Route = route;
    }

    public Route Route { get; }

    public override string Icon => "EditAttributeIcon";

    public DomainAttribute Attribute
    {
        get => _attribute;
        set => SetPersistentProperty(ref _attribute, value);
    }

    public DomainAttribute ReferenceAttribute
    {
        get => _referenceAttribute;
        set => SetPersistentProperty(ref _referenceAttribute, value);
    }

    public string Value
    {
        get => _value;
        set => SetPersistentProperty(ref _value, value);
    }

    /// <summary>
    /// Attribute Customer, ReferenceAttribute Name and Value X give "Customer.Name = X", as for a
    /// <see cref="DefaultValue"/>.
    /// </summary>
    public override string ToString()
    {
        var setter = $"{Attribute}";
        if (ReferenceAttribute != null)
        {
            setter += $".{ReferenceAttribute}";
        }

        setter += $" = {Value}";
        return setter;
    }
}
