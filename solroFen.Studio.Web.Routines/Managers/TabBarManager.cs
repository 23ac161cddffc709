/*
 * Manages tab bars and their tabs in a workflow: it creates a bar with one initial tab, rebinds a
 * bar to a domain class, and adds, moves, configures and deletes tabs. Property changes go through
 * the item modifier and deletions go through the remover. Tab insertion and reordering edit the
 * Tabs list directly and register their own undo units. Each add or remove helper registers the
 * opposite step, so a created tab can be removed and re-added again and again through the undo
 * manager. Changes that touch several values are wrapped in an undo group so they reverse as one
 * step.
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
using Point = solroFen.Studio.Core.Contract.Point;

namespace solroFen.Studio.Web.Routines.Managers;

internal class TabBarManager : ITabBarManager
{
	private readonly IWorkflowItemCreator _creator;
	private readonly IWorkflowItemModifier _modifier;
	private readonly IWorkflowItemRemover _remover;
	private readonly INamingScopeManager _namingScopeManager;
	private readonly IAttributeLocator _attributeLocator;
	private readonly IWorkflowLogger _logger;

	public TabBarManager(IWorkflowItemCreator creator, IWorkflowItemModifier modifier, IWorkflowItemRemover remover, INamingScopeManager namingScopeManager, IAttributeLocator attributeLocator, IWorkflowLogger logger)
	{
		_creator = creator;
		_modifier = modifier;
		_remover = remover;
		_namingScopeManager = namingScopeManager;
		_attributeLocator = attributeLocator;
		_logger = logger;
	}

	public TabBar CreateTabBar(Workflow workflow, Point position)
	{
		var tabBar = _creator.CreateRootItem<TabBar>(workflow, position, "TabBar");
		// The new bar starts with one tab; this initial tab gets no undo unit of its own, unlike
		// tabs added later through CreateTab.
		var tab = new Tab(tabBar);
		tabBar.Tabs.Add(tab);
		tab.Name = _namingScopeManager.ApplyNamingScope(tab, "Tab");
		return tabBar;
	}

	public void SetClass(TabBar tabBar, DomainClass binding)
	{
		var old = tabBar.Binding;
		// An unchanged binding returns before any undo group is opened, so nothing is recorded or
		// logged.
		if (old == binding)
			return;

		// The group bundles the binding change with every tab's remapped child list and target
		// reference, so a single undo restores all of them.
		tabBar.Workflow.UndoManager.StartGroup();
		_modifier.SetValue(tabBar, "Binding", binding);
		foreach (var tab in tabBar.Tabs)
		{
			//set the child list and the target reference to an equivalent attribute under the new binding
			var childList = _attributeLocator.LocateEquivalentAttribute(tab.ChildList, binding);
			_modifier.SetValue(tab, "ChildList", childList);
			// If no equivalent child list was found, childList is null and a null class is passed
			// to the target reference lookup.
			var targetRefernece = _attributeLocator.LocateEquivalentAttribute(tab.TargetReference, childList?.ReferenceClass);
			_modifier.SetValue(tab, "TargetReference", targetRefernece);
		}
		tabBar.Workflow.UndoManager.FinishGroup(Translations.SetClass);
		_logger.Log(tabBar, $"Set binding of tab bar '{tabBar}' from '{old}' to '{binding}'.");
	}

	public void DeleteTabBar(TabBar tabBar)
	{
		_remover.Remove(tabBar);
	}

	public Tab CreateTab(TabBar tabBar)
	{
		var tab = new Tab(tabBar);
		tabBar.Tabs.Add(tab);
		tab.Name = _namingScopeManager.ApplyNamingScope(tab, "Tab");
		// The undo action removes the tab, and RemoveTabInternal then registers a unit that adds
		// it back.
		tabBar.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTab, () => RemoveTabInternal(tab, tabBar)));
		_logger.Log(tabBar, $"Created new tab '{tab}' for tab bar '{tabBar}'.");
		return tab;
	}

	/// <summary>
	/// Re-adds a tab that RemoveTabInternal took out; unlike CreateTab it does not rename the tab,
	/// so its earlier name is kept.
	/// </summary>
	private void AddTabInternal(Tab tab, TabBar tabBar)
	{
		tabBar.Tabs.Add(tab);
		tabBar.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTab, () => RemoveTabInternal(tab, tabBar)));
		_logger.Log(tab, $"Added tab '{tab}' to tab bar '{tabBar}'.");
	}

	private void RemoveTabInternal(Tab tab, TabBar tabBar)
	{
		tabBar.Tabs.Remove(tab);
		// The registered unit re-adds this same tab instance, which lets the removal itself be
		// reversed.
		tabBar.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateTab, () => AddTabInternal(tab, tabBar)));
		_logger.Log(tab, $"Removed tab '{tab}' from tab bar '{tabBar}'.");
	}

	public void Rename(Tab tab, string text)
	{
		_modifier.Rename(tab, text);
	}

	public void SetMode(Tab tab, TabMode tabMode)
	{
		_modifier.SetValue(tab, "Mode", tabMode);
	}

	public void SetIcon(Tab tab, FontAwesomeIcon icon)
	{
		_modifier.SetValue(tab, "TabIcon", icon);
	}

	public void SetChildList(Tab tab, ComplexAttribute childList)
	{
		// The child list and the target reference that depends on it are grouped so they undo
		// together.
		tab.Workflow.UndoManager.StartGroup();
		_modifier.SetValue(tab, "ChildList", childList);
		//try to locate a suitable target reference
		if (childList == null)
			_modifier.SetValue(tab, "TargetReference", null);
		else
		{
			// tab.ChildList already holds the new value here, so the lookup seeks an attribute
			// equivalent to the old target reference within the new list's reference class.
			var targetReference = _attributeLocator.LocateEquivalentAttribute(tab.TargetReference, tab.ChildList?.ReferenceClass);
			_modifier.SetValue(tab, "TargetReference", targetReference);
		}
		tab.Workflow.UndoManager.FinishGroup(Translations.SetListAttribute);
	}

	public void SetTargetReference(Tab tab, ComplexAttribute targetReference)
	{
		_modifier.SetValue(tab, "TargetReference", targetReference);
	}

	public void MoveTab(TabBar tabBar, int oldIndex, int newIndex)
	{
		// Equal or out-of-range indexes return without moving, logging or adding an undo unit;
		// with 3 tabs, MoveTab(bar, 0, 3) does nothing.
		if (oldIndex == newIndex)
			return;
		if (oldIndex < 0 || oldIndex >= tabBar.Tabs.Count)
			return;
		if (newIndex < 0 || newIndex >= tabBar.Tabs.Count)
			return;

		var tab = tabBar.Tabs[oldIndex];
		tabBar.Tabs.Move(oldIndex, newIndex);
		// The undo action calls MoveTab with the indexes swapped, so moving tab 0 to 2 is undone
		// by moving 2 back to 0, and that call adds its own unit in turn.
		tabBar.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveTab, () => MoveTab(tabBar, newIndex, oldIndex)));
		_logger.Log(tabBar, $"Moved tab '{tab}' in tab bar '{tabBar}' from position {oldIndex} to position {newIndex}.");
	}

	public void DeleteTab(Tab tab)
	{
		_remover.Remove(tab);
	}
}
