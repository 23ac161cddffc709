/*
 * Turns a bar's JSON activators into buttons on a BarView. Any activator with children also
 * becomes a ContextMenu, which is added to the shared workflow's Items list rather than to the
 * bar. Buttons and context-menu entries are built by the same ImportButton step, so icon and class
 * mapping are the same for both.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using Activator = solroFen.Studio.Web.Json.Activator;
using BarView = solroFen.Studio.Web.Entities.BarView;

namespace solroFen.Studio.Web.Import.WorkflowItems;

internal class BarImporter
{
    private readonly IconImporter _iconImporter;
    private readonly ButtonClassImporter _buttonClassImporter;
    private readonly Core.Entities.Workflow.Workflow _workflow;

    public BarImporter(Core.Entities.Workflow.Workflow workflow)
    {
        _iconImporter = new IconImporter();
        _buttonClassImporter = new ButtonClassImporter();
        _workflow = workflow;
    }

    internal void ImportBar(BarView barView, IEnumerable<Activator> activators)
    {
        // Distinct uses Activator's equality, so activators that compare equal produce only one
        // button.
        foreach (var jsonActivator in activators.Distinct())
        {
            var button = ImportButton(jsonActivator, barView);
            barView.Buttons.Add(button);

            if (jsonActivator.Children.Count > 0)
            {
                // The menu is named from the bar and button names, so bar "Main" with button
                // "Save" gives "Main:Save". Each child becomes a menu item through ImportButton,
                // and the children's own Children are not read.
                var contextMenu = ImportContextMenu(barView.Name, button.Name, jsonActivator.Children);
                _workflow.Items.Add(contextMenu);
            }
        }
    }

    private Button ImportButton(Activator jsonActivator, WebWorkflowItem parent)
    {
        var button = new Button(parent)
        {
            Name = jsonActivator.Name ?? String.Empty,
            ButtonIcon = _iconImporter.ImportIcon(jsonActivator.Icon),
        };
        if (jsonActivator.Class != null)
        {
            var buttonClass = _buttonClassImporter.ImportButtonClass(jsonActivator.Class);
            // An unrecognised class string returns null, so the button keeps its default Class.
            if (buttonClass != null)
                button.Class = (ButtonClass)buttonClass;
        }
        return button;
    }

    private ContextMenu ImportContextMenu(string viewName, string buttonName, IEnumerable<Activator> children)
    {
        var contextMenu = new ContextMenu(_workflow)
        {
            Name = viewName + ":" + buttonName,
        };
        foreach (var child in children)
        {
            var button = ImportButton(child, contextMenu);
            contextMenu.MenuItems.Add(button);
        }

        return contextMenu;
    }
}
