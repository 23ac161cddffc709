/*
 * Builds the JSON bar of a view: title elements become Title entries and buttons become
 * Activators. For each button, the first edge in its workflow's Items that starts at it decides
 * the shape. An edge to a ContextMenu turns the button into a drop-down whose menu items become
 * child activators. Otherwise the edge goes to ActionExporter to produce the button's action.
 * Icons, classes and custom properties are delegated to the shared exporters passed in.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using Activator = solroFen.Studio.Web.Json.Activator;
using TitleElement = solroFen.Studio.Web.Json.TitleElement;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class BarExporter
{
    private readonly CustomPropertyExporter _customPropertyExporter;
    private readonly IconExporter _iconExporter;
    private readonly ActionExporter _actionExporter;
    private readonly ButtonClassExporter _buttonClassExporter;

    public BarExporter(ActionExporter actionExporter, IconExporter iconExporter, ButtonClassExporter buttonClassExporter, CustomPropertyExporter customPropertyExporter)
    {
        _actionExporter = actionExporter;
        _iconExporter = iconExporter;
        _customPropertyExporter = customPropertyExporter;
        _buttonClassExporter = buttonClassExporter;
    }

    internal Bar ExportBar(IEnumerable<Studio.Web.Entities.TitleElement> titleElements, IEnumerable<Button>? buttons = null)
    {
        var bar = new Bar();
        // Null title elements or null buttons are treated as empty, which leaves the matching list
        // in the bar empty.
        foreach (var titleElement in titleElements ?? [])
        {
            bar.Title.Add(ExportTitleElement(titleElement));
        }

        foreach (var button in buttons ?? [])
        {
            bar.Activators.Add(ExportButton(button));
        }

        return bar;
    }


    private TitleElement ExportTitleElement(Studio.Web.Entities.TitleElement titleElement)
    {
        // The enum name is lower-cased; for example, TitleElementType.Attribute gives "attribute".
        var titleElementJson = new TitleElement
        {
            Type = titleElement.Type.ToString().ToLower()
        };

        // Attribute elements take their text from the attribute's string form, and all other types
        // take it from Text.
        if (titleElement.Type == TitleElementType.Attribute)
        {
            titleElementJson.Text = titleElement.Attribute?.ToString();
        }
        else
        {
            titleElementJson.Text = titleElement.Text;
        }

        return titleElementJson;
    }

    private Activator ExportButton(Studio.Web.Entities.Button button)
    {
        // Only the first edge starting at this button is considered, so a second outgoing edge is
        // ignored.
        var edge = button.Workflow.Items.OfType<WebEdge>().FirstOrDefault(t => t.StartItem == button);
        var contextMenu = edge?.EndItem as ContextMenu;

        if (contextMenu is not null)
        {
            return ExportDropDownButton(button, contextMenu);
        }

        return ExportCommonButton(button);
    }

    private Activator ExportDropDownButton(Studio.Web.Entities.Button dropDownButton, ContextMenu contextMenu)
    {
        var dropDownActivator = new Activator
        {
            Name = dropDownButton.Name,
            Icon = _iconExporter.ExportIcon(dropDownButton.ButtonIcon),
            Class = _buttonClassExporter.ExportButtonClass(dropDownButton.Class)
        };

        if (contextMenu.MenuItems.Any())
        {
            foreach (var dropDownItem in contextMenu.MenuItems)
            {
                // Each menu item is exported as a common button, so its own outgoing edge supplies
                // its action; items are not checked for context menus of their own.
                dropDownActivator.Children.Add(ExportCommonButton(dropDownItem));
            }
        }

        dropDownActivator.CustomProperties = _customPropertyExporter.ExportCustomProperties(dropDownButton, dropDownActivator);

        return dropDownActivator;
    }

    private Activator ExportCommonButton(Studio.Web.Entities.Button button)
    {
        var jsonActivator = new Activator
        {
            Name = button.Name,
            Icon = _iconExporter.ExportIcon(button.ButtonIcon),
            Class = _buttonClassExporter.ExportButtonClass(button.Class)
        };
        var edge = button.Workflow.Items.OfType<WebEdge>().FirstOrDefault(t => t.StartItem == button);

        // A button with no outgoing edge gets no action but still gets its name, icon, class and
        // custom properties.
        if (edge is not null)
        {
            jsonActivator.Action = _actionExporter.ExportActionFromEdge(edge);
        }

        jsonActivator.CustomProperties = _customPropertyExporter.ExportCustomProperties(button, jsonActivator);

        return jsonActivator;
    }
}
