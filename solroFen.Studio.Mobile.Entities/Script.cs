using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// A script action that executes the script contained in it with the data passed to it.
/// </summary>
public class Script : MobileAction
{
    private string _script = string.Empty;

    /// <summary>
    /// The single input "in1" and the single output "out" both accept any type, PortType.Any.
    /// </summary>
    public Script(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        Inputs.Add(new Input(this, "in1", Translations.ScriptInputDescription, PortType.Any));
        Outputs.Add(new Output(this, "out", Translations.ScriptOutputDescription, PortType.Any));
    }

    public override string Icon => "ScriptIcon";

    /// <summary>
    /// Get or set the code of this script.
    /// </summary>
    public string Code
    {
        // Empty by default, never null unless a caller assigns null.
        get => _script;
        set => SetPersistentProperty(ref _script, value);
    }
}
