/*
 * Clears every reference to a removed domain attribute from the workflow, cockpit and menu models
 * held by the workspace's editors. OnAttributeRemoved walks all file assets of the attribute's
 * solution, finds the workflow, cockpit and menu editor for each file, and passes that editor's
 * model to an updater. Each updater dispatches on the concrete item or widget type to small
 * helpers that null out matching references and return whether anything changed. The flags are
 * OR-combined so that one log line is written per changed model: workflows go to the workflow
 * logger, cockpits and menus to the general logger.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Routines;

internal class AttributeListener : IAttributeListener
{
    /// <summary>
    /// Supplies the editors whose models get updated; a file with no matching editor in the
    /// workspace is not touched.
    /// </summary>
    private readonly solroFen.Studio.Core.Entities.Workspace _workspace;
    private readonly ILogger _logger;
    /// <summary>
    /// Receives workflow messages together with the workflow itself; cockpit and menu messages go
    /// through _logger instead.
    /// </summary>
    private readonly IWorkflowLogger _workflowLogger;

    public AttributeListener(solroFen.Studio.Core.Entities.Workspace workspace, ILogger logger, IWorkflowLogger workflowLogger)
    {
        _workspace = workspace;
        _logger = logger;
        _workflowLogger = workflowLogger;
    }

    public void OnAttributeRemoved(DomainAttribute domainAttribute)
    {
        // Covers every file asset in the owning class's solution, since any of them may hold a
        // model that points at the attribute.
        foreach (FileAsset file in domainAttribute.OwningClass.Solution.AllItems.OfType<FileAsset>())
        {
            
            // A file can match more than one editor type, so all three lookups run for each file
            // rather than stopping at the first hit.
            WorkflowEditor? workflowEditor = _workspace.Editors.OfType<WorkflowEditor>().FirstOrDefault(e => e.File == file);
            if (workflowEditor != null)
            {
                UpdateWorkflow(workflowEditor.Workflow, domainAttribute);
            }

            CockpitEditor? cockpitEditor = _workspace.Editors.OfType<CockpitEditor>().FirstOrDefault(e => e.File == file);
            if (cockpitEditor != null)
            {
                UpdateCockpit(cockpitEditor.Cockpit, domainAttribute);
            }
            
            MenuEditor? menuEditor = _workspace.Editors.OfType<MenuEditor>().FirstOrDefault(e => e.File == file);
            if (menuEditor != null)
            {
                UpdateMenu(menuEditor.Menu, domainAttribute);
            }
        }
    }

    private void UpdateWorkflow(Workflow? workflow, DomainAttribute domainAttribute)
    {
        if (workflow == null)
        {
            return;
        }

        // The flag is combined with |=, which does not short-circuit, so every helper still runs
        // after an earlier one has reported a change.
        bool updated = false;
        
        foreach (WorkflowItem item in workflow.Items)
        {
            if (item is List list)
            {
                updated |= UpdateList(list, domainAttribute);
            }
            else if (item is Form form)
            {
                // A form is checked in both its title and its fields; both calls run even if the
                // first already found a match.
                updated |= UpdateTitle(form, domainAttribute);
                updated |= UpdateForm(form, domainAttribute);
            }
            else if (item is TabBar tabBar)
            {
                updated |= UpdateTabBar(tabBar, domainAttribute);
            }
            else if (item is Wizard wizard)
            {
                updated |= UpdateWizard(wizard, domainAttribute);
            }
            else if (item is Route route)
            {
                updated |= UpdateRoute(route, domainAttribute);
            }
        }

        if (updated)
        {
            _workflowLogger.Log(workflow, $"Removed attribute '{domainAttribute}' from workflow '{workflow}'.");
        }
    }

    private bool UpdateTitle(Form form, DomainAttribute domainAttribute)
    {
        bool updated = false;

        // A title element matches when the removed attribute appears anywhere in its attribute
        // path, not only at its end; comparing with true makes a null path count as no match.
        foreach (TitleElement field in form.Title.Where(t => t.Attribute?.Attributes.Contains(domainAttribute) == true))
        {
            // Only the element's reference is cleared; the element itself stays in the title.
            field.Attribute = null;
            updated = true;
        }

        return updated;
    }
    
    private bool UpdateList(List list, DomainAttribute domainAttribute)
    {
        bool updated = false;

        updated |= RemoveSortField(domainAttribute, list);
        updated |= RemoveColumns(domainAttribute, list);

        return updated;
    }

    private bool UpdateForm(Form form, DomainAttribute domainAttribute)
    {
        bool updated = false;

        // Same path rule as the title: a field whose path passes through the attribute anywhere
        // loses its whole path.
        foreach (Field field in form.Fields.Where(f => f.Attribute?.Attributes.Contains(domainAttribute) == true))
        {
            field.Attribute = null;
            updated = true;
        }

        return updated;
    }

    private bool UpdateTabBar(TabBar tabBar, DomainAttribute domainAttribute)
    {
        bool updated = false;

        // Tabs are matched on their child list's attribute path, and the whole child list
        // reference is dropped.
        foreach (Tab tab in tabBar.Tabs.Where(t => t.ChildList?.Attributes.Contains(domainAttribute) == true))
        {
            tab.ChildList = null;
            updated = true;
        }

        return updated;
    }
    
    private bool UpdateWizard(Wizard wizard, DomainAttribute domainAttribute)
    {
        bool updated = false;

        // Wizard pages follow the same rule as tabs: any child list whose path contains the
        // attribute is cleared.
        foreach (Page page in wizard.Pages.Where(p => p.ChildList?.Attributes.Contains(domainAttribute) == true))
        {
            page.ChildList = null;
            updated = true;
        }

        return updated;
    }

    private bool UpdateRoute(Route route, DomainAttribute domainAttribute)
    {
        bool updated = false;

        // Setters hold single attributes rather than paths, so this matches by direct equality,
        // and one setter can lose both references at once.
        foreach (Setter setter in route.Setters.Where(d => d.Attribute == domainAttribute || d.ReferenceAttribute == domainAttribute))
        {
            // Yes, set to null if Attribute or ReferenceAttribute are the same
            if (setter.Attribute == domainAttribute)
            {
                setter.Attribute = null;
            }
            
            if (setter.ReferenceAttribute == domainAttribute)
            {
                setter.ReferenceAttribute = null;
            }

            updated = true;
        }

        return updated;
    }

    /// <summary>
    /// Shared by tiles, chart buttons and menu items, which all carry default values; it applies
    /// the setter logic of UpdateRoute to DefaultValues.
    /// </summary>
    private bool UpdateRouteOwner(IRouteOwner routeOwner, DomainAttribute domainAttribute)
    {
        bool updated = false;
        
        foreach (DefaultValue defaultValue in routeOwner.DefaultValues.Where(d => d.Attribute == domainAttribute || d.ReferenceAttribute == domainAttribute))
        {
            // Yes, set to null if Attribute or ReferenceAttribute are the same
            if (defaultValue.Attribute == domainAttribute)
            {
                defaultValue.Attribute = null;
            }
            
            if (defaultValue.ReferenceAttribute == domainAttribute)
            {
                defaultValue.ReferenceAttribute = null;
            }

            updated = true;
        }

        return updated;
    }

    private bool RemoveColumns(DomainAttribute domainAttribute, List list)
    {
        bool updated = false;
        
        // Columns follow the path rule: a column is cleared when the attribute appears anywhere in
        // its path.
        foreach (Column column in list.Columns.Where(c => c.Attribute?.Attributes.Contains(domainAttribute) == true))
        {
            column.Attribute = null;
            updated = true;
        }

        return updated;
    }

    private bool RemoveSortField(DomainAttribute domainAttribute, List list)
    {
        // The sort field is a single attribute, so only a direct match clears it.
        if (list.SortField == domainAttribute)
        {
            list.SortField = null;
            return true;
        }

        return false;
    }
    
    private void UpdateCockpit(Cockpit? cockpit, DomainAttribute domainAttribute)
    {
        if (cockpit == null)
        {
            return;
        }

        bool updated = false;

        // Widgets of any other type are skipped.
        foreach (Widget widget in cockpit.Widgets)
        {
            if (widget is TileGroup tileGroup)
            {
                updated |= UpdateTileGroup(tileGroup, domainAttribute);
            }
            else if (widget is DonutChart donutChart)
            {
                updated |= UpdateDonutChart(donutChart, domainAttribute);
            }
            else if (widget is ClassChart classChart)
            {
                updated |= UpdateClassChart(classChart, domainAttribute);
            }
            else if (widget is NumericValueChart numericValueChart)
            {
                updated |= UpdateNumericValueChart(numericValueChart, domainAttribute);
            }
        }

        if (updated)
        {
            // The message names the cockpit by its Name.
            _logger.Log($"Removed attribute '{domainAttribute}' from cockpit '{cockpit.Name}'.");
        }
    }

    private bool UpdateTileGroup(TileGroup tileGroup, DomainAttribute domainAttribute)
    {
        bool updated = false;
        
        // Tiles are handled as route owners, so only their default values are inspected.
        foreach (Tile tile in tileGroup.Tiles)
        {
            updated |= UpdateRouteOwner(tile, domainAttribute);
        }

        return updated;
    }

    private bool UpdateDonutChart(DonutChart donutChart, DomainAttribute domainAttribute)
    {
        bool updated = UpdateChartButtons(donutChart, domainAttribute);

        // The buttons are handled first, then the chart's own attribute; the extra ?. also treats
        // a path that is itself null as no match.
        if (donutChart.Attribute?.Attributes?.Contains(domainAttribute) == true)
        {
            donutChart.Attribute = null;
            updated = true;
        }

        return updated;
    }
    
    private bool UpdateClassChart(ClassChart classChart, DomainAttribute domainAttribute)
    {
        // Only the buttons are checked, because a class chart is handled here without an attribute
        // path of its own.
        bool updated = UpdateChartButtons(classChart, domainAttribute);

        return updated;
    }

    private bool UpdateNumericValueChart(NumericValueChart numericValueChart, DomainAttribute domainAttribute)
    {
        bool updated = UpdateChartButtons(numericValueChart, domainAttribute);

        // Each axis is checked on its own, so a chart can lose one axis and keep the other.
        if (numericValueChart.XAxis?.Attributes?.Contains(domainAttribute) == true)
        {
            numericValueChart.XAxis = null;
            updated = true;
        }
        
        if (numericValueChart.YAxis?.Attributes?.Contains(domainAttribute) == true)
        {
            numericValueChart.YAxis = null;
            updated = true;
        }
        
        return updated;
    }

    private bool UpdateChartButtons(Chart chart, DomainAttribute domainAttribute)
    {
        bool updated = false;
        
        // Each button is a route owner; its default values are cleared through UpdateRouteOwner.
        foreach (ChartButton button in chart.Buttons)
        {
            updated |= UpdateRouteOwner(button, domainAttribute);
        }

        return updated;
    }

    private void UpdateMenu(Menu? menu, DomainAttribute domainAttribute)
    {
        if (menu == null)
        {
            return;
        }
        
        bool updated = false;
        
        // Menu items are handled as route owners, so only their default values are inspected.
        foreach (MenuItem item in menu.Items)
        {
            updated |= UpdateRouteOwner(item, domainAttribute);
        }
        
        if (updated)
        {
            _logger.Log($"Removed attribute '{domainAttribute}' from menu '{menu.Name}'.");
        }
    }
}
