using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents an action that branches case out depending on the value of an incoming object given as parameter.
/// </summary>
public class Switch : SwitchAction
{
    public Switch(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        // Cases and their change hook already exist from the base constructor. This adds only the
        // input that is switched on.
        Inputs.Add(new Input(this, "value", Translations.ValueSwitchInputDescription, PortType.Any));
    }
}
