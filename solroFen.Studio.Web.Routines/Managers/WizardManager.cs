/*
 * Edits wizards and their ordered pages inside a workflow. Single property changes go through the
 * injected modifier, while adding, removing and reordering pages touch wizard.Pages directly and
 * register hand-built undo units. Changes that touch several values, such as a new binding or
 * child list, are bracketed by StartGroup and FinishGroup so they form one undo step, and the
 * re-located attributes are computed in order because each depends on the one before.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Routines.Properties;

namespace solroFen.Studio.Web.Routines.Managers;

internal class WizardManager : IWizardManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemModifier _modifier;
    private readonly IWorkflowItemRemover _remover;
    private readonly INamingScopeManager _namingScopeManager;
    private readonly IAttributeLocator _attributeLocator;
    private readonly IWorkflowLogger _logger;

    public WizardManager(IWorkflowItemCreator creator, IWorkflowItemModifier modifier, IWorkflowItemRemover remover, INamingScopeManager namingScopeManager, IAttributeLocator attributeLocator, IWorkflowLogger logger)
    {
        _creator = creator;
        _modifier = modifier;
        _remover = remover;
        _namingScopeManager = namingScopeManager;
        _attributeLocator = attributeLocator;
        _logger = logger;
    }

    public Wizard CreateWizard(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        // A new wizard starts with one named page; unlike CreatePage, no undo unit or log entry is
        // added for that page here.
        var wizard = _creator.CreateRootItem<Wizard>(workflow, position, nameof(Wizard));
        var page = new Page(wizard);
        wizard.Pages.Add(page);
        page.Name = _namingScopeManager.ApplyNamingScope(page, nameof(Page));
        return wizard;
    }

    /// <summary>
    /// Returns early when the binding is unchanged, so no empty undo group or log line is produced.
    /// </summary>
    public void SetClass(Wizard wizard, DomainClass binding)
    {
        var oldBinding = wizard.Binding;
        if (oldBinding == binding)
        {
            return;
        }

        wizard.Workflow.UndoManager.StartGroup();

        _modifier.SetValue(wizard, nameof(wizard.Binding), binding);

        // Each page's child list is re-located on the new binding first, and its target reference
        // is then located against that list's reference class; when no list is found, the class
        // passed is null.
        foreach (var page in wizard.Pages)
        {
            var list = _attributeLocator.LocateEquivalentAttribute(page.ChildList, binding);
            _modifier.SetValue(page, nameof(page.ChildList), list);

            var targetReference = _attributeLocator.LocateEquivalentAttribute(page.TargetReference, list?.ReferenceClass);
            _modifier.SetValue(page, nameof(page.TargetReference), targetReference);
        }

        wizard.Workflow.UndoManager.FinishGroup(Translations.SetClass);

        _logger.Log(wizard, $"Set binding of wizard '{wizard}' from '{oldBinding}' to '{binding}'.");
    }

    public void DeleteWizard(Wizard wizard)
    {
        _remover.Remove(wizard);
    }

    public Page CreatePage(Wizard wizard)
    {
        var page = new Page(wizard);
        wizard.Pages.Add(page);
        page.Name = _namingScopeManager.ApplyNamingScope(page, nameof(Page));

        // Undoing the creation calls RemovePage, which adds a unit that calls AddPage, and AddPage
        // adds one that calls RemovePage again, so the two keep queueing each other's inverse.
        wizard.Workflow.UndoManager.Add(new UndoUnit(Translations.CreatePage, () =>
        {
            RemovePage(page, wizard);
        }));

        _logger.Log(wizard, $"Created new page '{page}' for wizard '{wizard}'.");

        return page;
    }

    /// <summary>
    /// Reached only from undo units; it detaches the page without the remover, so AddPage can later
    /// put back the same Page object.
    /// </summary>
    private void RemovePage(Page page, Wizard wizard)
    {
        wizard.Pages.Remove(page);

        wizard.Workflow.UndoManager.Add(new UndoUnit(Translations.CreatePage, () =>
        {
            AddPage(page, wizard);
        }));

        _logger.Log(page, $"Removed page '{page}' from wizard '{wizard}'.");
    }

    /// <summary>
    /// Uses Pages.Add rather than an insert at a stored index, so the page's former position is not
    /// restored here.
    /// </summary>
    private void AddPage(Page page, Wizard wizard)
    {
        wizard.Pages.Add(page);

        wizard.Workflow.UndoManager.Add(new UndoUnit(Translations.CreatePage, () =>
        {
            RemovePage(page, wizard);
        }));

        _logger.Log(page, $"Added page '{page}' to wizard '{wizard}'.");
    }

    public void Rename(Page page, string text)
    {
        _modifier.Rename(page, text);
    }

    public void SetIcon(Page page, FontAwesomeIcon icon)
    {
        _modifier.SetValue(page, nameof(page.PageIcon), icon);
    }

    public void SetMode(Page page, TabMode tabMode)
    {
        _modifier.SetValue(page, nameof(page.Mode), tabMode);
    }

    public void SetChildList(Page page, ComplexAttribute? childList)
    {
        page.Workflow.UndoManager.StartGroup();

        _modifier.SetValue(page, nameof(page.ChildList), childList);

        // A cleared child list also clears the target reference, since no reference class is left
        // to search.
        if (childList == null)
        {
            _modifier.SetValue(page, nameof(page.TargetReference), null);
        }
        else
        {
            // Reads page.ChildList after the SetValue above, so the reference is matched against
            // the newly set list.
            var targetReference = _attributeLocator.LocateEquivalentAttribute(page.TargetReference, page.ChildList?.ReferenceClass);
            _modifier.SetValue(page, nameof(page.TargetReference), targetReference);
        }

        page.Workflow.UndoManager.FinishGroup(Translations.SetListAttribute);
    }

    public void SetTargetReference(Page page, ComplexAttribute? targetReference)
    {
        _modifier.SetValue(page, nameof(page.TargetReference), targetReference);
    }

    public void MovePage(Wizard wizard, int oldIndex, int newIndex)
    {
        // Equal or out-of-range indexes return silently with nothing recorded; with three pages,
        // indexes 0 and 2 pass, but 3 fails the Count check.
        if (oldIndex == newIndex)
        {
            return;
        }

        if (oldIndex < 0 || oldIndex >= wizard.Pages.Count)
        {
            return;
        }

        if (newIndex < 0 || newIndex >= wizard.Pages.Count)
        {
            return;
        }

        // Taken before the move so the log names the page that moved; with pages A, B, C, oldIndex
        // 0 and newIndex 2 pick A, and the undo calls MovePage(wizard, 2, 0).
        var page = wizard.Pages[oldIndex];
        wizard.Pages.Move(oldIndex, newIndex);

        wizard.Workflow.UndoManager.Add(new UndoUnit(Translations.MovePage, () =>
        {
            MovePage(wizard, newIndex, oldIndex);
        }));

        _logger.Log(wizard, $"Moved page '{page}' in wizard '{wizard}' from position {oldIndex} to position {newIndex}.");
    }

    public void DeletePage(Page page)
    {
        _remover.Remove(page);
    }
}
