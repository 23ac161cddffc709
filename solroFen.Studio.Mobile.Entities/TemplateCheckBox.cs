/*
 * A checkbox inside a ListTemplate, bound to a complex attribute, with read-only and select-all
 * switches. It stores the template both as Template and as Parent, and reaches the list through
 * that template.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents a checkbox inside a list template.
/// </summary>
public class TemplateCheckBox : MobileWorkflowItem
{
    private ComplexAttribute _attribute;
    private bool _isReadOnly;
    private bool _showSelectAll;

    public TemplateCheckBox(ListTemplate template) : base(template.Workflow)
    {
        Template = template;
        // Parent is set to the same template, unlike TemplateColorAccentCase, which sets only
        // Template.
        Parent = template;
    }

    public ListTemplate Template { get; }

    /// <summary>
    /// Returns the <see cref="Studio.Mobile.Entities.List"/> of this object.
    /// </summary>
    public List List => Template.List;

    public override string Icon => "CheckBoxIcon";

    public ComplexAttribute Attribute
    {
        get => _attribute;
        set => SetPersistentProperty(ref _attribute, value);
    }

    public bool IsReadOnly
    {
        get => _isReadOnly;
        set => SetPersistentProperty(ref _isReadOnly, value);
    }

    /// <summary>
    /// Stored independently of IsReadOnly; setting one does not change the other.
    /// </summary>
    public bool ShowSelectAll
    {
        get => _showSelectAll;
        set => SetPersistentProperty(ref _showSelectAll, value);
    }
}
