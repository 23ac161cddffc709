/*
 * Obsolete switch that takes an entity on its "entity" input and stores a domain class and a
 * complex attribute as persistent properties. Its Cases list and SwitchIcon key come from
 * SwitchAction.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents an action that can be added to a flow that switches
/// </summary>
[Obsolete("This class is deprecated since version 2.7. It will be removed in Version 2.13.")]
public class SwitchOnAttributeAction : SwitchAction
{
    private DomainClass _class;
    private ComplexAttribute _attribute;

    public SwitchOnAttributeAction(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        // Typed Entity, unlike Switch, whose value input accepts any type.
        Inputs.Add(new Input(this, "entity", Translations.AttributeSwitchEntityDescription, PortType.Entity));
    }

    /// <summary>
    /// Class and Attribute are independent; setting one does not change the other.
    /// </summary>
    public DomainClass Class
    {
        get => _class;
        set => SetPersistentProperty(ref _class, value);
    }

    public ComplexAttribute Attribute
    {
        get => _attribute;
        set => SetPersistentProperty(ref _attribute, value);
    }
    
}
