/*
 * Boolean action with one input port named "x" and one output port named "result", both added to
 * the inherited port lists in the constructor.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents an action that negates the incoming data.
/// </summary>
public class Negate : MobileAction
{
    public Negate(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        // Port names are fixed strings, while descriptions come from the Translations resources.
        Inputs.Add(new Input(this, "x", Translations.NegateInputDescription, PortType.Boolean));
        Outputs.Add(new Output(this, "result", Translations.NegateOutputDescription, PortType.Boolean));
    }

    public override string Icon => "NegateIcon";
}
