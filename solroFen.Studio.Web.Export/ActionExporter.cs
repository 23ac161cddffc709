/*
 * Turns editor-side menu and cockpit actions into the JSON action objects of the web export. Both
 * export methods pick a type, mode and endpoint shape by testing the action's type, endpoint and
 * modes in a fixed order. They then append exported filters, add default values for modal-dialog
 * routes, and finally attach custom properties. Endpoint, default value and custom property
 * conversion is handed to helper exporters held in fields, and the endpoint exporter is built from
 * the workflow list passed to the constructor.
 */
using System.Collections.Generic;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using MenuItem = solroFen.Studio.Web.Entities.MenuItem;
using Workflow = solroFen.Studio.Core.Entities.Workflow.Workflow;

namespace solroFen.Studio.Web.Export;
internal class ActionExporter
{
    private readonly CustomPropertyExporter _customPropertyExporter;
    /// <summary>
    /// Needs no constructor input, so it is created inline, unlike the exporters that need the
    /// logger or the workflows.
    /// </summary>
    private readonly DefaultValueExporter _defaultValueExporter = new();
    private readonly EndpointExporter _endpointExporter;
    private readonly IModeConverter _modeConverter;

    /// <summary>
    /// The workflows go only to the endpoint exporter and the logger only to the custom property
    /// exporter; the mode converter is kept to map action and route modes to their export strings.
    /// </summary>
    public ActionExporter(IEnumerable<Workflow> workflows, ILogger logger, IModeConverter modeConverter)
    {
        _customPropertyExporter = new CustomPropertyExporter(logger);
        _endpointExporter = new EndpointExporter(workflows);
        _modeConverter = modeConverter;
    }

    /// <summary>
    /// Builds one WebAction. Branches are tested top to bottom and the first match wins, so a route
    /// whose endpoint has both a cockpit name and a landing page name becomes a dashboard route.
    /// The menu item is used only as the source of custom properties.
    /// </summary>
    internal WebAction ExportMenuAction(MenuAction action, MenuItem menuItem)
    {
        WebAction export;
        // For a cockpit target, the endpoint is the raw cockpit name and is not passed through the
        // endpoint exporter.
        if (action.Type == ActionType.Route && action.Endpoint?.CockpitName != null)
        {
            export = new WebAction
            {
                Type = "route",
                Mode = "dashboard",
                Endpoint = action.Endpoint.CockpitName
            };
        }
        else if (action.Type == ActionType.Route && action.Endpoint?.LandingPageName != null)
        {
            // Example: a landing page name of Home gives Endpoint system:Home with mode
            // route_to_static_page.
            export = new WebAction
            {
                Type = "route",
                Mode = "route_to_static_page",
                Endpoint = "system:" + action.Endpoint.LandingPageName
            };
        }
        else if (action.Type == ActionType.Route && (action.Endpoint?.PointsToForm ?? false) && action.DisplayMode == DisplayMode.QuickMenu)
        {
            // Only form endpoints shown as a quick menu reach this branch; other route endpoints
            // fall through to the generic branch.
            export = new WebAction
            {
                Type = "quickMenu",
                Mode = "route",
                Endpoint = _endpointExporter.ExportEndpoint(action.Endpoint)
            };
        }
        else if (action.Type == ActionType.Ruleset && action.ActionMode == ActionMode.CheckUrl)
        {
            // For a URL check, the action's Address becomes the endpoint and no Mode is set.
            export = new WebAction
            {
                Type = "url",
                Endpoint = action.Address
            };
        }
        else if (action.Type == ActionType.Ruleset && (action.ActionMode == ActionMode.IsExecutedInternally || action.ActionMode == ActionMode.IsExecutedExternally))
        {
            // Internal and external execution both export as type internal and differ only in the
            // converted mode string; ClassFormula goes to Function and no endpoint is set.
            export = new WebAction
            {
                Type = "internal",
                Mode = _modeConverter.ConvertActionMode(action.ActionMode),
                Function = action.ClassFormula
            };
        }
        else
        {
            // In the generic case the type is the enum name in lowercase, so Route gives route. A
            // ruleset here gets no endpoint and takes its mode from the action mode; any other
            // type exports its endpoint and its route mode.
            export = new WebAction
            {
                Type = action.Type.ToString().ToLower(),
                Endpoint = action.Type == ActionType.Ruleset ? null : _endpointExporter.ExportEndpoint(action.Endpoint),
                Mode = action.Type == ActionType.Ruleset ? _modeConverter.ConvertActionMode(action.ActionMode) : _modeConverter.ConvertRouteMode(action.RouteMode)
            };
        }
        // Default values are exported only for routes opened in either modal dialog mode; all
        // other actions keep whatever DefaultValues list the export starts with.
        if (action.Type == ActionType.Route && action.RouteMode is RouteMode.ModalDialog or RouteMode.ModalDialog2)
        {
            foreach (DefaultValue defaultValue in action.DefaultValues)
                export.DefaultValues.Add(_defaultValueExporter.ExportDefaultValue(defaultValue));
        }
        foreach (MenuFilter menuFilter in action.Filters)
        {
            Filter filter = ExportFilter(menuFilter);
            export.Filters.Add(filter);
        }
        // Runs last and is given the finished export object together with the menu item.
        export.CustomProperties = _customPropertyExporter.ExportCustomProperties(menuItem, export);
        return export;
    }

    /// <summary>
    /// Copies the filter's file and name, then takes custom properties from the source filter.
    /// </summary>
    private Filter ExportFilter(MenuFilter filter)
    {
        Filter export = new()
        {
            File = filter.FilterFile,
            Name = filter.Name
        };
        export.CustomProperties = _customPropertyExporter.ExportCustomProperties(filter, export);
        return export;
    }

    /// <summary>
    /// Uses the same branch order and shapes as ExportMenuAction but for cockpit actions, and draws
    /// custom properties from the given target entity; here filters are added before default
    /// values.
    /// </summary>
    internal Json.CockpitAction ExportCockpitAction(Entities.CockpitAction action, EditorEntity target)
    {
        Json.CockpitAction export;
        if (action.Type == ActionType.Route && action.Endpoint?.CockpitName != null)
        {
            export = new Json.CockpitAction
            {
                Type = "route",
                Mode = "dashboard",
                Endpoint = action.Endpoint.CockpitName
            };
        }
        else if (action.Type == ActionType.Route && action.Endpoint?.LandingPageName != null)
        {
            export = new Json.CockpitAction
            {
                Type = "route",
                Mode = "route_to_static_page",
                Endpoint = "system:" + action.Endpoint.LandingPageName
            };
        }
        else if (action.Type == ActionType.Route && (action.Endpoint?.PointsToForm ?? false) && action.DisplayMode == DisplayMode.QuickMenu)
        {
            export = new Json.CockpitAction
            {
                Type = "quickMenu",
                Mode = "route",
                Endpoint = _endpointExporter.ExportEndpoint(action.Endpoint)
            };
        }
        else if (action.Type == ActionType.Ruleset && action.ActionMode == ActionMode.CheckUrl)
        {
            export = new Json.CockpitAction
            {
                Type = "url",
                Endpoint = action.Address
            };
        }
        else if (action.Type == ActionType.Ruleset && (action.ActionMode == ActionMode.IsExecutedInternally || action.ActionMode == ActionMode.IsExecutedExternally))
        {
            export = new Json.CockpitAction
            {
                Type = "internal",
                Mode = _modeConverter.ConvertActionMode(action.ActionMode),
                Function = action.ClassFormula
            };
        }
        else
        {
            export = new Json.CockpitAction
            {
                Type = action.Type.ToString().ToLower(),
                Endpoint = action.Type == ActionType.Ruleset ? null : _endpointExporter.ExportEndpoint(action.Endpoint),
                Mode = action.Type == ActionType.Ruleset ? _modeConverter.ConvertActionMode(action.ActionMode) : _modeConverter.ConvertRouteMode(action.RouteMode)
            };
        }
        foreach (CockpitFilter cockpitFilter in action.Filters)
        {
            Filter filter = ExportFilter(cockpitFilter);
            export.Filters.Add(filter);
        }
        if (action.Type == ActionType.Route && action.RouteMode is RouteMode.ModalDialog or RouteMode.ModalDialog2)
        {
            foreach (DefaultValue defaultValue in action.DefaultValues)
                export.DefaultValues.Add(_defaultValueExporter.ExportDefaultValue(defaultValue));
        }
        // The target entity, not the action, is the source for custom properties.
        export.CustomProperties = _customPropertyExporter.ExportCustomProperties(target, export);
        return export;
    }

    /// <summary>
    /// Overload for cockpit filters that mirrors the menu filter version.
    /// </summary>
    private Filter ExportFilter(CockpitFilter filter)
    {
        Filter export = new()
        {
            File = filter.FilterFile,
            Name = filter.Name
        };
        export.CustomProperties = _customPropertyExporter.ExportCustomProperties(filter, export);
        return export;
    }
}
