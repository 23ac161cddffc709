/*
 * A page created for a Wizard and placed in that wizard's workflow. It stores a persistent TabMode
 * and, for ITab, a ChildList attribute, and uses the PageIcon key.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Interfaces;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents a page in a <see cref="Studio.Mobile.Entities.Wizard"/>.
/// </summary>
public class Page : MobileWorkflowItem, ITab
{
    private TabMode _mode;
    private ComplexAttribute _childList;

    /// <summary>
    /// Reads wizard.Workflow for the base constructor, so a null wizard fails before anything is
    /// stored.
    /// </summary>
    public Page(Wizard wizard) : base(wizard.Workflow)
    {
        Wizard = wizard;
    }

    /// <summary>
    /// Returns the <see cref="Studio.Mobile.Entities.Wizard"/> of this object.
    /// </summary>
    public Wizard Wizard { get; }

    public override string Icon => "PageIcon";

    public TabMode Mode
    {
        get => _mode;
        set => SetPersistentProperty(ref _mode, value);
    }

    #region ITab Implementation

    /// <summary>
    /// Tab declares the same property, so pages and tabs can both be used through ITab.
    /// </summary>
    public ComplexAttribute ChildList
    {
        get => _childList;
        set => SetPersistentProperty(ref _childList, value);
    }

    #endregion
}
