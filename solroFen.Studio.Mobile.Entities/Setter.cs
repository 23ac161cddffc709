/*
 * Pairs a domain attribute with an optional inline value inside an AttributeValueAction. Setting
 * Attribute renames the item after the attribute, and ToString renders the pair as text.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

public class Setter : MobileWorkflowItem
{
    private DomainAttribute _attribute;
    private string _inlineValue;

    public Setter(AttributeValueAction action) : base(action.Workflow)
    {
        AttributeValueAction = action;
    }

    public AttributeValueAction AttributeValueAction { get; }

    public override string Icon => "EditAttributeIcon";

    public DomainAttribute Attribute
    {
        get => _attribute;
        set
        {
            if (SetPersistentProperty(ref _attribute, value))
            {
                // Runs only when the attribute really changed. A null attribute sets the name to
                // an empty string, not null.
                Name = value?.Name ?? string.Empty;
            }
        }
    }

    public string InlineValue
    {
        get => _inlineValue;
        set => SetPersistentProperty(ref _inlineValue, value);
    }

    public override string ToString()
    {
        // A null Attribute gives an empty string. Example: if Attribute prints as Status and
        // InlineValue is Open, the result is "Status = Open"; with a null InlineValue it is just
        // "Status".
        var value = $"{Attribute}";
        
        // An empty InlineValue still appends " = "; only null skips it.
        if (InlineValue is not null)
        {
            value += " = " + InlineValue;
        }

        return value;
    }
}
