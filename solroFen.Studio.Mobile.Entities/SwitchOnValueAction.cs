/*
 * A workflow switch action that adds one input port, named "value", to its base inputs.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities;

public class SwitchOnValueAction : SwitchAction
{
    public SwitchOnValueAction(Core.Entities.Workflow.Workflow workflow)
        : base(workflow)
    {
        // PortType.Any lets a connection of any type feed this port.
        Inputs.Add(new Input(this, "value", Translations.ValueSwitchInputDescription, PortType.Any));
    }
}
