/*
 * Boolean action built with exactly two inputs, in1 and in2, and one output, result.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents an action that logically OR-combines two values.
/// </summary>
public class Or : MobileAction
{
    /// <summary>
    /// Starts at 2 to match the two ports the constructor adds. Setting NumberOfInputs only stores
    /// the number; this class never changes the Inputs list.
    /// </summary>
    private int _numberOfInputs = 2;

    public Or(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        Inputs.Add(new Input(this, "in1", Translations.OrInputDescription, PortType.Boolean));
        Inputs.Add(new Input(this, "in2", Translations.OrInputDescription, PortType.Boolean));
        Outputs.Add(new Output(this, "result", Translations.OrOutputDescription, PortType.Boolean));
    }

    public override string Icon => "OrIcon";

    public int NumberOfInputs
    {
        get => _numberOfInputs;
        set => SetPersistentProperty(ref _numberOfInputs, value);
    }
}
