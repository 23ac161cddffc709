using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// One page of a <see cref="Entities.Wizard"/>; its outgoing edge leads to the view it shows.
/// </summary>
public class Page : WebWorkflowItem, ITab
{
    private TabMode _mode;
    private FontAwesomeIcon _pageIcon;
    private ComplexAttribute _childList;
    private ComplexAttribute _targetReference;

    public Page(Wizard wizard) : base(wizard.Workflow)
    {
        Wizard = wizard;
    }

    public Wizard Wizard { get; }

    public override string Icon => "PageIcon";

    public TabMode Mode
    {
        get => _mode;
        set => SetPersistentProperty(ref _mode, value);
    }

    /// <summary>
    /// The icon shown on the page; Icon is the designer icon.
    /// </summary>
    public FontAwesomeIcon PageIcon
    {
        get => _pageIcon;
        set => SetPersistentProperty(ref _pageIcon, value);
    }

    public ComplexAttribute ChildList
    {
        get => _childList;
        set => SetPersistentProperty(ref _childList, value);
    }

    /// <summary>
    /// The attribute of the child list's class that refers back to the entity of the wizard.
    /// </summary>
    public ComplexAttribute TargetReference
    {
        get => _targetReference;
        set => SetPersistentProperty(ref _targetReference, value);
    }
}
