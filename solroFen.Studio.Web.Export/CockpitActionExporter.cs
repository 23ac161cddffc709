/*
 * Converts a cockpit action into its JSON form, then adds its filters, its default values and the
 * target's custom properties. The type, mode and endpoint come from the first branch of the
 * if-chain whose condition matches, so the order of the branches matters. Endpoint strings are
 * resolved by EndpointExporter, and mode strings come from IModeConverter. Custom properties are
 * applied last, through CustomPropertyExporter, and can overwrite fields set by the branches.
 */
namespace solroFen.Studio.Web.Export;

using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;

internal class CockpitActionExporter
{
    /// <summary>
    /// DefaultValueExporter keeps no state, so it is created here rather than passed in.
    /// </summary>
    private readonly DefaultValueExporter _defaultValueExporter = new DefaultValueExporter();
    private readonly CustomPropertyExporter _customPropertyExporter;
    private readonly EndpointExporter _endpointExporter;
    private readonly IModeConverter _modeConverter;
    public CockpitActionExporter(EndpointExporter endpointExporter, IModeConverter modeConverter, CustomPropertyExporter customPropertyExporter)
    {
        _endpointExporter = endpointExporter;
        _modeConverter = modeConverter;
        _customPropertyExporter = customPropertyExporter;
    }

    internal Json.CockpitAction ExportCockpitAction(Entities.CockpitAction action, Core.Entities.EditorEntity target)
    {
        Json.CockpitAction actionOut;
        // A cockpit name wins over a landing page, and a landing page wins over a form quick menu;
        // e.g. an endpoint that has both CockpitName and LandingPageName is exported as a
        // dashboard route.
        if (action.Type == ActionType.Route && action.Endpoint?.CockpitName != null)
        {
            actionOut = new Json.CockpitAction
            {
                Type = "route",
                Mode = "dashboard",
                Endpoint = action.Endpoint.CockpitName
            };
        }
        else if (action.Type == ActionType.Route && action.Endpoint?.LandingPageName != null)
        {
            // Landing pages are addressed with a "system:" prefix; e.g. LandingPageName "Home"
            // becomes the endpoint "system:Home".
            actionOut = new Json.CockpitAction
            {
                Type = "route",
                Mode = "route_to_static_page",
                Endpoint = "system:" + action.Endpoint.LandingPageName
            };
        }
        else if (action.Type == ActionType.Route && action.Endpoint?.PointsToForm == true && action.DisplayMode == DisplayMode.QuickMenu)
        {
            // Only route actions that point to a form and use the QuickMenu display mode become
            // "quickMenu"; the endpoint is null when EndpointExporter cannot resolve it.
            actionOut = new Json.CockpitAction
            {
                Type = "quickMenu",
                Mode = "route",
                Endpoint = _endpointExporter.ExportEndpoint(action.Endpoint)
            };
        }
        else if (action.Type == ActionType.Internal && action.ActionMode == ActionMode.URL)
        {
            // URL actions carry the raw address as their endpoint and get no mode.
            actionOut = new Json.CockpitAction
            {
                Type = "url",
                Endpoint = action.Address
            };
        }
        else if (action.Type == ActionType.Internal && (action.ActionMode == ActionMode.Formula || action.ActionMode == ActionMode.Class))
        {
            // Formula and class actions export the ClassFormula text as Function and get no
            // endpoint.
            actionOut = new Json.CockpitAction
            {
                Type = "internal",
                Mode = this._modeConverter.ConvertActionMode(action.ActionMode),
                Function = action.ClassFormula
            };
        }
        else
        {
            // In the fallback the type is the enum name in lower case (e.g. Route becomes
            // "route"); internal actions get an action-mode string and no endpoint, while all
            // others get a resolved endpoint and a route-mode string.
            actionOut = new Json.CockpitAction
            {
                Type = action.Type.ToString().ToLower(),
                Endpoint = action.Type == ActionType.Internal ? null : _endpointExporter.ExportEndpoint(action.Endpoint),
                Mode = action.Type == ActionType.Internal ? _modeConverter.ConvertActionMode(action.ActionMode) : _modeConverter.ConvertRouteMode(action.RouteMode),
            };
        }

        // Filters are added whichever branch ran; action.Filters is enumerated directly, so it
        // must not be null.
        foreach (var filter in action.Filters)
        {
            var filterOut = ExportFilter(filter);
            actionOut.Filters.Add(filterOut);
        }

        // Default values are kept only for route actions that open in a new or the same window;
        // every other mode drops them.
        if (action.Type == ActionType.Route && (action.RouteMode == RouteMode.NewWindow || action.RouteMode == RouteMode.SameWindow))
        {
            foreach (var defaultValue in action.DefaultValues)
            {
                actionOut.DefaultValues.Add(_defaultValueExporter.ExportDefaultValue(defaultValue));
            }
        }

        // The custom properties come from the target entity, not from the action, and are matched
        // against this output object; a custom property named "mode", for example, overwrites the
        // Mode chosen above.
        actionOut.CustomProperties = _customPropertyExporter.ExportCustomProperties(target, actionOut);

        return actionOut;
    }

    /// <summary>
    /// Custom properties for a filter come from the filter entity itself.
    /// </summary>
    private Json.Filter ExportFilter(Entities.CockpitFilter filter)
    {
        var filterOut = new Json.Filter
        {
            File = filter.FilterFile,
            Name = filter.Name
        };

        filterOut.CustomProperties = _customPropertyExporter.ExportCustomProperties(filter, filterOut);

        return filterOut;
    }
}
