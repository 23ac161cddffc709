using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.Entities.Workflow;

/// <summary>
/// Represents a note that is used to display additional information in a 
/// workflow diagram.
/// </summary>
public class Note : WorkflowItem
{
    private string _text = string.Empty;

    /// <summary>
    /// A new note starts at 250 by 150.
    /// </summary>
    public Note(Workflow workflow) : base(workflow)
    {
        // Initialize object
        Size = new Size(250, 150);
    }

    /// <summary>
    /// Gets or sets the text for the note element.
    /// </summary>
    public string Text
    {
        get => _text;
        // SetProperty is used rather than SetPersistentProperty, unlike Entity's own properties.
        set => SetProperty(ref _text, value);
    }

    public override string Icon => "MessageIcon";
}
