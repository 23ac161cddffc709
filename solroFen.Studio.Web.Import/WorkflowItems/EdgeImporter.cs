/*
 * Turns the activators, tabs, wizard pages and button bars of imported JSON views into edges of an
 * already populated workflow. ImportEdges matches each JSON view to a workflow item by name and
 * dispatches on the pair of types. Navigation targets go through EndpointImporter, and other
 * actions become new ActionView items linked by a WebEdge. Issues from mode conversion and
 * endpoint resolution are collected and returned rather than thrown. New edges and items go into
 * the workflow given to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Resources;
using solroFen.Studio.Web.Json;
using Activator = solroFen.Studio.Web.Json.Activator;
using Config = solroFen.Studio.Web.Json.Config;
using Workflow = solroFen.Studio.Core.Entities.Workflow.Workflow;

namespace solroFen.Studio.Web.Import.WorkflowItems;

internal class EdgeImporter
{
    private readonly CustomPropertyImporter _customPropertyImporter;
    private readonly EndpointImporter _endpointImporter;
    private readonly ModeImporter _modeImporter;
    private Workflow _workflow;

    public EdgeImporter(Config config, Workflow workflow, IModeConverter modeConverter)
    {
        _workflow = workflow;
        _customPropertyImporter = new CustomPropertyImporter();
        _endpointImporter = new EndpointImporter(config, _workflow, modeConverter);
        _modeImporter = new ModeImporter(modeConverter);
    }

    internal ImportIssue[] ImportEdges(Workflow workflow, IEnumerable<Json.View> views)
    {
        var issues = new List<ImportIssue>();

        foreach (var jsonView in views)
        {
            // A JSON view with no same-named workflow item gives null, which passes none of the
            // type tests below, so it is skipped silently.
            var view = workflow.Items.FirstOrDefault(v => v.Name == jsonView.Name);
            if (view is Entities.List listView && jsonView is Json.List jsonListView)
            {
                issues.AddRange(ImportListViewEdges(listView, jsonListView));
            }
            else if (view is Entities.TabBar barView && jsonView is Json.TabBar tabBar)
            {
                ImportTabBarEdges(barView, tabBar);
            }
            else if (view is Entities.Wizard wizardView && jsonView is Json.Wizard wizard)
            {
                ImportWizardEdges(wizardView, wizard);
            }

            // This test sits outside the else-if chain, so button bars are imported for a view
            // whichever branch above ran.
            if (view is Entities.BarView buttonView && jsonView is Json.BarView buttonGroup)
            {
                issues.AddRange(ImportButtonEdges(buttonView, buttonGroup));
            }
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportListViewEdges(Entities.List view, Json.List jsonView)
    {
        // Only the first activator of a list becomes an edge, and a list with no activators yields
        // no issues.
        if (jsonView.Activators.Count == 0) return [];

        var jsonActivator = jsonView.Activators.First();
        return ImportEdge(view, jsonActivator);
    }

    private void ImportTabBarEdges(Entities.TabBar tabBar, Json.TabBar jsonView)
    {
        foreach (var child in jsonView.Children)
        {
            // Tabs are paired with JSON children by name, and children with no matching tab are
            // ignored.
            var jsonViewTab = tabBar.Tabs.FirstOrDefault(t => t.Name == child.Name);
            if (jsonViewTab == null) continue;
            _endpointImporter.ImportEndpointFromPath(jsonViewTab, child.Path, child.CustomProperties);
        }
    }

    private void ImportWizardEdges(Entities.Wizard wizardView, Json.Wizard jsonView)
    {
        // The submit target is imported before the Children null check, so a wizard without
        // children still gets its submit edge when the path resolves.
        _endpointImporter.ImportEndpointFromPath(wizardView, jsonView.TargetSubmitView, []);

        if (jsonView.Children == null) return;

        foreach (var child in jsonView.Children)
        {
            var jsonViewTab = wizardView.Pages.FirstOrDefault(p => p.Name == child.Name);
            if (jsonViewTab == null) continue;
            _endpointImporter.ImportEndpointFromPath(jsonViewTab, child.Path, child.CustomProperties);
        }
    }

    private ImportIssue[] ImportButtonEdges(Entities.BarView barView, Json.BarView view)
    {
        var buttons = new List<Activator>();
        if (view.Topbar != null)
            buttons.AddRange(view.Topbar.Activators);
        if (view.Viewbar != null)
            buttons.AddRange(view.Viewbar.Activators);

        var issues = new List<ImportIssue>();

        // Activators that compare equal under Activator's equality are imported once, even if both
        // bars list them.
        foreach (var jsonActivator in buttons.Distinct())
        {
            var button = barView.Buttons.FirstOrDefault(b => b.Name == jsonActivator.Name);
            if (button == null) continue;

            // A button with no action but with children is a drop-down. A button with an action,
            // or with neither action nor children, goes through ImportEdge, which returns nothing
            // when the action is null.
            if (jsonActivator.Action == null && jsonActivator.Children.Count > 0)
            {
                issues.AddRange(ImportDropDownButtonEdge(barView.Name, button, jsonActivator));
            }
            else
            {
                issues.AddRange(ImportEdge(button, jsonActivator));
            }
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportDropDownButtonEdge(string viewName, Button button, Activator jsonActivator)
    {
        // The context menu is looked up under the composite name view:button, e.g. "Orders:More".
        // Without it the drop-down is skipped and no issue is reported.
        var contextMenu =
            _workflow.Items.FirstOrDefault(i => i is ContextMenu && i.Name == $"{viewName}:{button.Name}") as ContextMenu;
        if (contextMenu == null) return [];

        contextMenu.Name = Translations.ContextMenu;
        var webEdge = new WebEdge(_workflow)
        {
            StartItem = button,
            EndItem = contextMenu
        };
        _workflow.Items.Add(webEdge);

        var issues = new List<ImportIssue>();

        foreach (var childActivator in jsonActivator.Children)
        {
            // Child activators are matched to menu items by name, and each edge starts at its menu
            // item, not at the button.
            var endButton = contextMenu.MenuItems.FirstOrDefault(b => b.Name == childActivator.Name);
            if (endButton == null) continue;

            issues.AddRange(ImportEdge(endButton, childActivator));
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportEdge(WorkflowItem startItem, Activator jsonActivator)
    {
        if (jsonActivator.Action == null) return [];

        var issues = new List<ImportIssue>();
        // "route" and "quickMenu" go to EndpointImporter. "internal" and any other type, including
        // unknown ones, become an ActionView.
        switch (jsonActivator.Action.Type)
        {
            case "route":
            case "quickMenu":
                issues.AddRange(_endpointImporter.ImportEndpointFromAction(startItem, jsonActivator.Action));
                break;
            case "internal":
            default:
                issues.AddRange(ImportInternalAction(startItem, jsonActivator));
                break;
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportInternalAction(WorkflowItem startItem, Activator jsonActivator)
    {
        if (jsonActivator.Action == null) return [];

        var issues = new List<ImportIssue>();
        // The action view takes the activator's name, else the action mode, else empty. For
        // example, Name null and Mode "delete" gives "delete".
        var actionView = new ActionView(_workflow)
        {
            Name = jsonActivator.Name ?? jsonActivator.Action.Mode ?? string.Empty
        };

        // Only types from the default branch arrive here. "url" makes a view-mode action pointing
        // at the endpoint. Any other type has its mode converted, which may add issues, and takes
        // its function as the class formula.
        if (jsonActivator.Action.Type == "url")
        {
            actionView.ActionMode = ActionMode.View;
            actionView.Address = jsonActivator.Action.Endpoint ?? string.Empty;
        }
        else
        {
            issues.AddRange(_modeImporter.ImportActionMode(actionView, jsonActivator.Action.Mode));
            actionView.ClassFormula = jsonActivator.Action.Function ?? string.Empty;
        }

        var webEdge = new WebEdge(_workflow) { StartItem = startItem, EndItem = actionView };

        // Activator properties land on the start item, and action properties land on the new
        // action view.
        _customPropertyImporter.ImportCustomProperties(startItem, jsonActivator.CustomProperties);
        _customPropertyImporter.ImportCustomProperties(webEdge.EndItem, jsonActivator.Action.CustomProperties);

        _workflow.Items.Add(webEdge);
        _workflow.Items.Add(webEdge.EndItem);
        return issues.ToArray();
    }
}
