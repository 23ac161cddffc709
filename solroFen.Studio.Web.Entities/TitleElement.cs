using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// One part of the title of a bar view: a fixed text or the value of an attribute.
/// </summary>
public class TitleElement : WebWorkflowItem
{
    private string _text = string.Empty;
    private ComplexAttribute _attribute;
    private TitleElementType _type;

    public TitleElement(BarView barView) : base(barView.Workflow)
    {
        BarView = barView;
    }

    /// <summary>
    /// The view whose title this element is part of.
    /// </summary>
    public BarView BarView { get; }

    public override string Icon => "LabelIcon";

    public string Text
    {
        get => _text;
        set => SetPersistentProperty(ref _text, value);
    }

    public ComplexAttribute Attribute
    {
        get => _attribute;
        set => SetPersistentProperty(ref _attribute, value);
    }

    public TitleElementType Type
    {
        get => _type;
        set => SetPersistentProperty(ref _type, value);
    }
}
