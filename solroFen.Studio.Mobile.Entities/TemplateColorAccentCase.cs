using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents a color bar inside a list template.
/// The bar will be shown when the value of the <see cref="TemplateColorAccentCase.Value"/> property is equal to the value of the <see cref="Studio.Mobile.Entities.List"/>.
/// If several cases have the same value, priority is given to the CASE located first in the list.
/// </summary>
public class TemplateColorAccentCase : MobileWorkflowItem
{
    private Color _color;
    private string _value = string.Empty;

    public TemplateColorAccentCase(ListTemplate template) : base(template.Workflow)
    {
        // Only Template is set here. Parent is not assigned, unlike in TemplateLabel and
        // TemplateCheckBox.
        Template = template;
    }

    /// <summary>
    /// Returns the <see cref="Studio.Mobile.Entities.ListTemplate"/> of this object.
    /// </summary>
    public ListTemplate Template { get; }

    /// <summary>
    /// Returns the <see cref="Studio.Mobile.Entities.List"/> of this object.
    /// </summary>
    public List List => Template.List;

    public override string Icon => "SwitchIcon";

    /// <summary>
    /// Empty by default and compared by the template against the list value.
    /// </summary>
    public string Value
    {
        get => _value;
        set => SetPersistentProperty(ref _value, value);
    }

    public Color Color
    {
        get => _color;
        set => SetPersistentProperty(ref _color, value);
    }

    /// <summary>
    /// The doubled braces are literal braces. With Value "Done" the text is "{ Done -&gt; ", then
    /// the color's text, then " }".
    /// </summary>
    public override string ToString() => $"{{ {Value} -> {Color} }}";
}
