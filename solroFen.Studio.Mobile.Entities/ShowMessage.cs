using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Shows the <see cref="Message"/> with a dialog.
/// </summary>
public class ShowMessage : MobileAction
{
    private string _message;

    public ShowMessage(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        // The input is kept in a property so callers reach it directly instead of looking it up by
        // its name "message".
        MessageInput = new Input(this, "message", Translations.ShowMessageInputDescription, PortType.String);
        Inputs.Add(MessageInput);
    }

    public override string Icon => "MessageIcon";

    /// <summary>
    /// <see cref="Input"/> of the message
    /// </summary>
    public Input MessageInput { get; }

    /// <summary>
    /// Message is persisted separately from MessageInput. This type does not tie the two together.
    /// </summary>
    public string Message
    {
        get => _message;
        set => SetPersistentProperty(ref _message, value);
    }
}
