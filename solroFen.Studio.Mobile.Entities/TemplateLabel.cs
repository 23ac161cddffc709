using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// A template label that belongs to a list template.
/// </summary>
public class TemplateLabel : MobileWorkflowItem
{
    private bool _isBold;
    private bool _isHighlighted;
    private string _value = string.Empty;

    public TemplateLabel(ListTemplate template) : base(template.Workflow)
    {
        Template = template;
        // Parent is set to the template at construction, so the label sits under its template from
        // the start.
        Parent = template;
    }

    public ListTemplate Template { get; }

    /// <summary>
    /// Returns the <see cref="Studio.Mobile.Entities.List"/> of this object.
    /// </summary>
    public List ListView => Template.List;

    public override string Icon => "LabelIcon";

    /// <summary>
    /// Gets or sets the string value for this item.
    /// </summary>
    public string Value
    {
        get => _value;
        set => SetPersistentProperty(ref _value, value);
    }

    public bool IsBold
    {
        get => _isBold;
        set => SetPersistentProperty(ref _isBold, value);
    }

    public bool IsHighlighted
    {
        get => _isHighlighted;
        set => SetPersistentProperty(ref _isHighlighted, value);
    }
}
