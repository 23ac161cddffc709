/*
 * Manages tab bars and their tabs in a workflow: creating a bar with one named tab, binding it to
 * a domain class, adding, moving, renaming and removing tabs, and setting each tab's mode, child
 * list and icon. Edits made here directly record an undo unit whose action calls a method of this
 * class with the previous values, and they write a log entry. A tab has an output on its bar only
 * when it has a child list and its mode is not Separated. The bar's outputs are kept in the same
 * relative order as the tabs that own them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class TabBarManager : ITabBarManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemModifier _modifier;
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly INamingScopeManager _namingScopeManager;
    private readonly IAttributeLocator _attributeLocator;
    private readonly IMessageBroker _broker;
    private readonly IWorkflowLogger _logger;

    public TabBarManager(IWorkflowItemCreator creator, IWorkflowItemModifier modifier, IMobileWorkflowItemRemover remover, INamingScopeManager namingScopeManager, IAttributeLocator attributeLocator, IMessageBroker broker, IWorkflowLogger logger)
    {
        _creator = creator;
        _modifier = modifier;
        _remover = remover;
        _namingScopeManager = namingScopeManager;
        _attributeLocator = attributeLocator;
        _broker = broker;
        _logger = logger;
    }

    public TabBar CreateTabBar(Core.Entities.Workflow.Workflow workflow, Point position)
    {
#pragma warning disable CS0618 // Type or member is obsolete
        var tabBar = _creator.CreateRootItem<TabBar>(workflow, position, "TabBar");
        var tab = new Tab(tabBar);
#pragma warning restore CS0618 // Type or member is obsolete
        tabBar.Tabs.Add(tab);
        tab.Name = _namingScopeManager.ApplyNamingScope(tab, "Tab");

        return tabBar;
    }

    public void SetClass(TabBar tabBar, DomainClass binding)
    {
        var currentClass = tabBar.Binding;
        if (currentClass == binding)
        {
            return;
        }

        tabBar.Binding = binding;
        // Each tab's child list is re-mapped onto the new class by the attribute locator. ToList
        // copies the tabs first, so the ForEach runs over a fixed list.
        tabBar.Tabs.ToList().ForEach(f => f.ChildList = _attributeLocator.LocateEquivalentAttribute(f.ChildList, binding));

        // add to the undo manager
        tabBar.Workflow.UndoManager.Add(new UndoUnit(Translations.SetClass, () =>
        {
            SetClass(tabBar, currentClass);
        }));

        _logger.Log(tabBar, $"Set binding of tab bar '{tabBar}' from '{currentClass}' to '{binding}'.");
    }

    public void DeleteTabBar(TabBar tabBar)
    {
        _remover.Remove(tabBar);
    }

    public Tab CreateTab(TabBar tabBar)
    {
#pragma warning disable CS0618 // Type or member is obsolete
        var tab = new Tab(tabBar);
#pragma warning restore CS0618 // Type or member is obsolete
        tabBar.Tabs.Add(tab);
        tab.Name = _namingScopeManager.ApplyNamingScope(tab, "Tab");

        // Undoing a created tab removes it through RemoveTab, which itself records an undo unit
        // that adds the same tab back.
        tabBar.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTab, () =>
        {
            RemoveTab(tabBar, tab);
        }));
        _logger.Log(tabBar, $"Created new tab '{tab}' for tab bar '{tabBar}'.");

        return tab;
    }

    /// <summary>
    /// AddTab and RemoveTab are reached only from undo units. Each records an undo unit that calls
    /// the other with the same Tab object, so repeated undo toggles that tab in and out.
    /// </summary>
    private void AddTab(TabBar tabBar, Tab tab)
    {
        tabBar.Tabs.Add(tab);

        tabBar.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTab, () =>
        {
            RemoveTab(tabBar, tab);
        }));
        _logger.Log(tabBar, $"Added tab '{tab}' to tab bar '{tabBar}'.");
    }

    private void RemoveTab(TabBar tabBar, Tab tab)
    {
        tabBar.Tabs.Remove(tab);

        tabBar.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTab, () =>
        {
            AddTab(tabBar, tab);
        }));
        // Removal is broadcast so listeners holding the tab can react; adding it back raises no
        // message.
        _broker.Raise(new WorkflowItemsRemovedMessage([tab]));
        _logger.Log(tabBar, $"Removed tab '{tab}' from tab bar '{tabBar}'.");
    }

    public void RenameTab(Tab tab, string text)
    {
        _modifier.Rename(tab, text);
    }

    public void SetMode(Tab tab, TabMode tabMode)
    {
        if (tab.Mode == tabMode)
        {
            return;
        }

        // An output is built only when the tab has a child list and the new mode is not Separated;
        // it is named after the child list. The empty edge list means the new output starts with
        // no connections.
        var output = tab.ChildList== null || tabMode == TabMode.Separated ? null : new Output(tab, tab.ChildList.ToString()!, Entities.Properties.Translations.TabOrPageOutputDescription, PortType.Output);

        SetMode(tab, tabMode, output, []);
    }

    private void SetMode(Tab tab, TabMode tabMode, Output? output, List<DataEdge> edges)
    {
        // The current mode, output and outgoing edges are captured before any change. This lets
        // the undo unit reinstate the same output object and reconnect those edges.
        var currentMode = tab.Mode;
        var currentOutput = tab.Outputs.FirstOrDefault();
        var currentEdges = currentOutput?.OutgoingDataEdges.ToList() ?? [];

        // remove current output
        if (currentOutput != null)
        {
            // The old output's edges have their start port cleared before the output leaves the
            // bar.
            currentOutput.OutgoingDataEdges.ToList().ForEach(e => e.StartPort = null);
            tab.TabBar.Outputs.Remove(currentOutput);
        }

        // set current mode
        tab.Mode = tabMode;

        // add the new output
        if (output != null)
        {
            // The insert position keeps outputs in tab order: the search starts after this tab and
            // takes the first later tab that has an output. With tabs A, B, C where A and C own
            // outputs [oA, oC], giving B an output finds C at index 1, which yields [oA, oB, oC].
            // If no later tab has an output, the new one is appended.
            var nextTab = tab.TabBar.Tabs.SkipWhile(t => t != tab).Skip(1).FirstOrDefault(p => p.Outputs.Any());
            var index = nextTab == null ? tab.TabBar.Outputs.Count : tab.TabBar.Outputs.IndexOf(nextTab.Outputs.First());
            tab.TabBar.Outputs.Insert(index, output);
        }

        // Only the edges passed in are reattached to the new output. On undo these are the
        // captured edges; the public path passes none.
        edges.ToList().ForEach(e => e.StartPort = output);

        // add to the undo manager
        tab.Workflow.UndoManager.Add(new UndoUnit(Translations.SetMode, () =>
        {
            SetMode(tab, currentMode, currentOutput, currentEdges);
        }));

        _logger.Log(tab, $"Set mode of tab '{tab}' from '{currentMode}' to '{tab.Mode}'.");
    }

    public void SetChildList(Tab tab, ComplexAttribute? childList)
    {
        if (tab.ChildList == childList)
        {
            return;
        }

        // The same rule as SetMode applies: there is no output for a null child list or a
        // Separated tab.
        var output = childList == null || tab.Mode == TabMode.Separated ? null : new Output(tab, childList.ToString()!, Entities.Properties.Translations.TabOrPageOutputDescription, PortType.Output);
        SetChildList(tab, childList, output, []);
    }

    private void SetChildList(Tab tab, ComplexAttribute? childList, Output? output, List<DataEdge> edges)
    {
        var currentChildList = tab.ChildList;
        var currentOutput = tab.Outputs.FirstOrDefault();
        var currentEdges = currentOutput?.OutgoingDataEdges.ToList() ?? [];

        // remove current output
        if (currentOutput != null)
        {
            currentOutput.OutgoingDataEdges.ToList().ForEach(e => e.StartPort = null);
            tab.TabBar.Outputs.Remove(currentOutput);
        }

        // set current child list
        tab.ChildList = childList;

        // add the new output
        if (output != null)
        {
            var nextTab = tab.TabBar.Tabs.SkipWhile(t => t != tab).Skip(1).FirstOrDefault(t => t.Outputs.Any());
            var index = nextTab == null ? tab.TabBar.Outputs.Count : tab.TabBar.Outputs.IndexOf(nextTab.Outputs.First());
            tab.TabBar.Outputs.Insert(index, output);
        }

        edges.ToList().ForEach(e => e.StartPort = output);

        // add to the undo manager
        tab.Workflow.UndoManager.Add(new UndoUnit(Translations.SetAttribute, () =>
        {
            // Undo restores the previous child list together with the previous output and its
            // edges through this same private path.
            SetChildList(tab, currentChildList, currentOutput, currentEdges);
        }));

        if (childList == null)
        {
            _logger.Log(tab, $"Reset child list of tab '{tab}'.");
        }
        else
        {
            _logger.Log(tab, $"Set child list of tab '{tab}' from '{currentChildList}' to '{childList}'.");
        }
    }

    public void SetIcon(Tab tab, FontAwesomeIcon icon)
    {
        _modifier.SetValue(tab, nameof(Tab.TabIcon), icon);
    }

    public void MoveTab(TabBar tabBar, int oldIndex, int newIndex)
    {
        if (oldIndex == newIndex)
        {
            return;
        }

        if (oldIndex < 0 || oldIndex >= tabBar.Tabs.Count)
        {
            return;
        }

        if (newIndex < 0 || newIndex >= tabBar.Tabs.Count)
        {
            return;
        }

        var tab = tabBar.Tabs[oldIndex];
        tabBar.Tabs.Move(oldIndex, newIndex);

        // move output
        MoveOutput(tab);

        // add to undo manager
        tabBar.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveTab, () =>
        {
            // Undo moves the tab back by swapping the two indices, which also runs MoveOutput
            // again.
            MoveTab(tabBar, newIndex, oldIndex);
        }));
        _logger.Log(tabBar, $"Moved tab '{tab}' in tab bar '{tabBar}' from position {oldIndex} to position {newIndex}.");
    }

    /// <summary>
    /// Repositions the moved tab's output within the bar's outputs after the tab itself has moved.
    /// A tab without an output leaves the outputs unchanged.
    /// </summary>
    private void MoveOutput(Tab tab)
    {
        var output = tab.Outputs.FirstOrDefault();
        if (output == null)
        {
            return;
        }

        // get the indices
        var oldIndex = tab.TabBar.Outputs.IndexOf(output);
        var newIndex = tab.TabBar.Tabs.Where(t => t.Outputs.Any()).ToList().IndexOf(tab) + 1;
        tab.TabBar.Outputs.Move(oldIndex, newIndex);
    }

    public void DeleteTab(Tab tab)
    {
        _remover.Remove(tab);
    }
}
