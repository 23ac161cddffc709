/*
 * Maps one menu item's action to its JSON web action, or to null when a web action has no endpoint
 * and the item has no custom properties. The branches are tested in order, and the first match
 * decides type, mode and endpoint. After that, default values are added for resetting web routes,
 * every filter is appended, and the menu item's custom properties are attached. Endpoint and mode
 * strings come from the shared EndpointExporter and IModeConverter.
 */
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Export;

internal class MenuActionExporter
{
    private readonly EndpointExporter _endpointExporter;
    private readonly IModeConverter _modeConverter;
    private readonly DefaultValueExporter _defaultValueExporter = new();
    private readonly CustomPropertyExporter _customPropertyExporter;

    public MenuActionExporter(EndpointExporter endpointExporter, IModeConverter modeConverter, CustomPropertyExporter customPropertyExporter)
    {
        _endpointExporter = endpointExporter;
        _modeConverter = modeConverter;
        _customPropertyExporter = customPropertyExporter;
    }

    internal Json.WebAction? ExportMenuAction(MenuAction action, MenuItem menuItem)
    {
        Json.WebAction jsonAction;

        // The cockpit test comes first, so an endpoint that names both a cockpit and a landing
        // page becomes a dashboard route.
        if (action.Type == ActionType.Web && action.Endpoint?.CockpitName != null)
        {
            jsonAction = new Json.WebAction
            {
                Type = "route",
                Mode = "dashboard",
                Endpoint = action.Endpoint.CockpitName
            };
        }
        else if (action.Type == ActionType.Web && action.Endpoint?.LandingPageName != null)
        {
            jsonAction = new Json.WebAction
            {
                Type = "route",
                Mode = "route_to_static_page",
                Endpoint = $"system:{action.Endpoint.LandingPageName}"
            };
        }
        else if (action.Type == ActionType.Web && action.Endpoint?.PointsToForm == true && action.DisplayMode == DisplayMode.PopUp)
        {
            jsonAction = new Json.WebAction
            {
                Type = "quickMenu",
                Mode = "route",
                Endpoint = _endpointExporter.ExportEndpoint(action.Endpoint)
            };
        }
        else if (action.Type == ActionType.Internal && action.ActionMode == ActionMode.Url)
        {
            jsonAction = new Json.WebAction
            {
                Type = "url",
                Endpoint = action.Address
            };
        }
        else if (action.Type == ActionType.Internal &&
                 (action.ActionMode == ActionMode.OnlinePropertyEditor ||
                  action.ActionMode == ActionMode.ExternalClass))
        {
            jsonAction = new Json.WebAction
            {
                Type = "internal",
                Mode = _modeConverter.ConvertActionMode(action.ActionMode),
                Function = action.ClassFormula
            };
        }
        else if (action.Type == ActionType.Web && action.Endpoint == null)
        {
            // Without an endpoint or custom properties there is nothing to export, so the caller
            // receives a null action.
            if (menuItem.CustomProperties.Count == 0)
            {
                return null;
            }

            // A null Type gives an action that carries only filters and custom properties.
            jsonAction = new Json.WebAction
            {
                Type = null
            };
        }
        else
        {
            // This is the general case; for example ActionType.Web gives Type "web", with its
            // endpoint and route mode. Internal actions get no endpoint and use the action mode
            // instead.
            jsonAction = new Json.WebAction
            {
                Type = action.Type.ToString().ToLower(),
                Endpoint = action.Type == ActionType.Internal ? null : _endpointExporter.ExportEndpoint(action.Endpoint),
                Mode = action.Type == ActionType.Internal
                    ? _modeConverter.ConvertActionMode(action.ActionMode)
                    : _modeConverter.ConvertRouteMode(action.RouteMode)
            };
        }

        // Default values are exported only for web actions whose route mode resets the workflow;
        // for other actions they are ignored.
        if (action.Type == ActionType.Web && action.RouteMode is RouteMode.Reset or RouteMode.ResetNewWorkflow)
        {
            foreach (DefaultValue value in action.DefaultValues)
            {
                jsonAction.DefaultValues.Add(_defaultValueExporter.ExportDefaultValue(value));
            }
        }

        foreach (MenuFilter filter in action.Filters)
        {
            var jsonFilter = ExportFilter(filter);
            jsonAction.Filters.Add(jsonFilter);
        }

        // The target JSON action is passed along with the menu item, so the properties are
        // attached to this action.
        jsonAction.CustomProperties = _customPropertyExporter.ExportCustomProperties(menuItem, jsonAction);
        return jsonAction;
    }

    private Json.Filter ExportFilter(MenuFilter filter)
    {
        var jsonFilter = new Json.Filter
        {
            File = filter.FilterFile,
            Name = filter.Name
        };
        jsonFilter.CustomProperties = _customPropertyExporter.ExportCustomProperties(filter, jsonFilter);
        return jsonFilter;
    }
}
