/*
 * Edits mobile wizards and their pages. Most changes made here record an undo unit on the
 * workflow's UndoManager and write a log entry, while renaming, the hide-progress flag and
 * deletion are handed to the shared modifier and remover. A page's output is taken as its first
 * entry in Outputs, and these outputs sit in the wizard's Outputs list in page order. SetMode and
 * SetChildList rebuild that output: they detach its edges, remove it, apply the new value, insert
 * any replacement before the next page's output and reattach the given edges. Their undo actions
 * call the same private method with the captured previous output and edges, so both are restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using Page = solroFen.Studio.Mobile.Entities.Page;
using Wizard = solroFen.Studio.Mobile.Entities.Wizard;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class WizardManager : IWizardManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemModifier _modifier;
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly IAttributeLocator _attributeLocator;
    private readonly INamingScopeManager _namingScopeManager;
    private readonly IMessageBroker _broker;
    private readonly IWorkflowLogger _logger;

    public WizardManager(IWorkflowItemCreator creator,
        IWorkflowItemModifier modifier,
        IMobileWorkflowItemRemover remover,
        IAttributeLocator attributeLocator,
        INamingScopeManager namingScopeManager,
        IMessageBroker broker,
        IWorkflowLogger logger)
    {
        _creator = creator;
        _modifier = modifier;
        _remover = remover;
        _attributeLocator = attributeLocator;
        _namingScopeManager = namingScopeManager;
        _broker = broker;
        _logger = logger;
    }

    public Wizard CreateWizard(Workflow workflow, Core.Contract.Point position)
    {
        // The new root wizard starts with one page, named through the naming scope only after it
        // has been added to Pages.
        var wizard = _creator.CreateRootItem<Wizard>(workflow, position, nameof(Wizard));
        var page = new Page(wizard);
        wizard.Pages.Add(page);

        page.Name = _namingScopeManager.ApplyNamingScope(page, nameof(Page));
        return wizard;
    }

    public void SetClass(Wizard wizard, DomainClass binding)
    {
        var currentClass = wizard.Binding;
        // Setting the same class again returns early, so no undo unit or log entry is recorded.
        if (currentClass == binding) return;

        wizard.Binding = binding;
        // Every page's child list is replaced by the locator's equivalent for the new binding. The
        // undo action calls SetClass with the previous class, which maps the lists back in the
        // same way.
        wizard.Pages.ToList().ForEach(f => { f.ChildList = _attributeLocator.LocateEquivalentAttribute(f.ChildList, binding); });

        wizard.Workflow.UndoManager.Add(new UndoUnit(Properties.Translations.SetClass, () => { SetClass(wizard, currentClass); }));
        _logger.Log(wizard, $"Set binding of wizard '{wizard}' from '{currentClass}' to '{binding}'.");
    }

    public void SetHideProgress(Wizard wizard, bool value)
    {
        _modifier.SetValue(wizard, nameof(Wizard.HideProgress), value);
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
        // The undo action removes the page through RemovePage, which in turn records an AddPage
        // unit, so the two methods act as each other's undo.
        wizard.Workflow.UndoManager.Add(new UndoUnit(Properties.Translations.CreatePage, () => { RemovePage(wizard, page); }));
        _logger.Log(wizard, $"Created new page '{page}' for wizard '{wizard}'.");
        return page;
    }

    private void AddPage(Wizard wizard, Page page)
    {
        wizard.Pages.Add(page);
        wizard.Workflow.UndoManager.Add(new UndoUnit(Properties.Translations.CreatePage, () => { RemovePage(wizard, page); }));
        _logger.Log(wizard, $"Added page '{page}' to wizard '{wizard}'.");
    }

    private void RemovePage(Wizard wizard, Page page)
    {
        wizard.Pages.Remove(page);
        wizard.Workflow.UndoManager.Add(new UndoUnit(Properties.Translations.CreatePage, () => { AddPage(wizard, page); }));
        // Listeners are told the page is gone through a removal message holding just this page.
        _broker.Raise(new WorkflowItemsRemovedMessage([page]));
        _logger.Log(wizard, $"Removed tile '{page}' from wizard '{wizard}'.");
    }

    public void RenamePage(Page page, string text)
    {
        _modifier.Rename(page, text);
    }

    public void SetMode(Page page, TabMode tabMode)
    {
        if (page.Mode == tabMode) return;

        // A page gets an output only when it has a child list and the new mode is not Overview.
        // The output is named after the child list.
        var output = page.ChildList is null || tabMode == TabMode.Overview ? null : new Output(page, page.ChildList.ToString(), Entities.Properties.Translations.TabOrPageOutputDescription, PortType.None);
        // A newly built output starts with no edges, so an empty list is passed.
        SetMode(page, tabMode, output, []);
    }

    private void SetMode(Page page, TabMode tabMode, Output? output, List<DataEdge> edges)
    {
        var currentMode = page.Mode;
        var currentOutput = page.Outputs.FirstOrDefault();
        // The edges are copied before they are detached so that the undo action can reconnect them
        // to the old output.
        var currentEdges = currentOutput?.OutgoingDataEdges.ToList() ?? new List<DataEdge>();

        if (currentOutput is not null)
        {
            // Clearing StartPort detaches each edge before its output leaves the wizard's Outputs.
            currentOutput.OutgoingDataEdges.ToList().ForEach(e => { e.StartPort = null; });
            page.Wizard.Outputs.Remove(currentOutput);
        }

        page.Mode = tabMode;

        if (output is not null)
        {
            // The new output goes before the output of the next later page that has one. For
            // example, with pages A, B, C and Outputs [a, c], giving B an output finds C and
            // inserts at index 1, which yields [a, b, c]. With no such page, it is appended.
            var nextPage = page.Wizard.Pages.SkipWhile(p => p != page).Skip(1).FirstOrDefault(p => p.Outputs.Any());
            var index = nextPage is not null ? page.Wizard.Outputs.IndexOf(nextPage.Outputs.First()) : page.Wizard.Outputs.Count;
            page.Wizard.Outputs.Insert(index, output);
        }

        // On undo, the captured edges are reattached to the restored output. If that output is
        // null, they stay detached.
        edges.ToList().ForEach(e => { e.StartPort = output; });

        // Undo passes the previous mode, output and edges, rebuilding the earlier state instead of
        // creating a fresh output.
        page.Workflow.UndoManager.Add(new UndoUnit(Properties.Translations.SetMode, () => { SetMode(page, currentMode, currentOutput, currentEdges); }));
        _logger.Log(page, $"Set mode of page '{page}' from '{currentMode}' to '{page.Mode}'.");
    }

    public void SetChildList(Page page, ComplexAttribute? childList)
    {
        if (page.ChildList == childList) return;

        // This uses the same rule as SetMode: no output for a null child list or for Overview
        // mode.
        var output = childList is null || page.Mode == TabMode.Overview ? null : new Output(page, childList.ToString(), Entities.Properties.Translations.TabOrPageOutputDescription, PortType.None);
        SetChildList(page, childList, output, []);
    }

    private void SetChildList(Page page, ComplexAttribute? childList, Output? output, List<DataEdge> edges)
    {
        var currentAttribute = page.ChildList;
        var currentOutput = page.Outputs.FirstOrDefault();
        var currentEdges = currentOutput?.OutgoingDataEdges.ToList() ?? new List<DataEdge>();

        if (currentOutput is not null)
        {
            currentOutput.OutgoingDataEdges.ToList().ForEach(e => { e.StartPort = null; });
            page.Wizard.Outputs.Remove(currentOutput);
        }

        page.ChildList = childList;

        if (output is not null)
        {
            // The output is placed with the same next-page rule as in SetMode.
            var nextPage = page.Wizard.Pages.SkipWhile(p => p != page).Skip(1).FirstOrDefault(p => p.Outputs.Any());
            var index = nextPage is not null ? page.Wizard.Outputs.IndexOf(nextPage.Outputs.First()) : page.Wizard.Outputs.Count;
            page.Wizard.Outputs.Insert(index, output);
        }

        edges.ToList().ForEach(e => { e.StartPort = output; });

        page.Workflow.UndoManager.Add(new UndoUnit(Properties.Translations.SetAttribute, () => { SetChildList(page, currentAttribute, currentOutput, currentEdges); }));
        // A null child list is logged as a reset rather than as a change between two values.
        if (childList is null)
            _logger.Log(page, $"Reset child list of page '{page}'.");
        else
            _logger.Log(page, $"Set child list of page '{page}' from '{currentAttribute}' to '{childList}'.");
    }

    public void MovePage(Wizard wizard, int oldIndex, int newIndex)
    {
        // Equal or out-of-range indices return silently, with no move and no undo unit.
        if (oldIndex == newIndex) return;
        if (oldIndex < 0 || oldIndex >= wizard.Pages.Count) return;
        if (newIndex < 0 || newIndex >= wizard.Pages.Count) return;

        var page = wizard.Pages[oldIndex];
        wizard.Pages.Move(oldIndex, newIndex);
        // The page's output is repositioned after the move so that it follows the new page order.
        MoveOutput(page);

        // Undo swaps the indices, moving the page back to its old position.
        wizard.Workflow.UndoManager.Add(new UndoUnit(Properties.Translations.MovePage, () => { MovePage(wizard, newIndex, oldIndex); }));
        _logger.Log(wizard, $"Moved page '{page}' in wizard '{wizard}' from position {oldIndex} to position {newIndex}.");
    }

    private void MoveOutput(Page page)
    {
        var output = page.Outputs.FirstOrDefault();
        if (output is null) return;

        var oldIndex = page.Wizard.Outputs.IndexOf(output);
        // The target is the page's position among pages that have outputs, plus one. For example,
        // a page that is now the second such page gets index 2.
        var newIndex = page.Wizard.Pages.Where(p => p.Outputs.Any()).ToList().IndexOf(page) + 1;

        page.Wizard.Outputs.Move(oldIndex, newIndex);
    }

    /// <summary>
    /// Deletion is left entirely to the remover. This class records no undo unit or log entry for
    /// it.
    /// </summary>
    public void DeletePage(Page page)
    {
        _remover.Remove(page);
    }
}
