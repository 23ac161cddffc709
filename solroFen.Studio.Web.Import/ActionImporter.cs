/*
 * Converts JSON action definitions from the imported configuration into menu and cockpit action
 * entities, and returns any import issues with each entity. Both import methods follow the same
 * path: they set the action type and endpoint, branch on the raw type string to fill in mode,
 * address or function, then attach default values and filters. Default values are resolved through
 * the shared config, by finding the workflow and databound view that the endpoint names. The
 * config given to the constructor is also handed to the route importer, so both look at the same
 * workflows.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Results;
using solroFen.Studio.Web.Import.WorkflowItems;
using solroFen.Studio.Web.Json;
using Action = System.Action;
using CockpitAction = solroFen.Studio.Web.Json.CockpitAction;
using WebAction = solroFen.Studio.Web.Json.WebAction;
using DefaultValue = solroFen.Studio.Web.Entities.DefaultValue;
using Menu = solroFen.Studio.Web.Entities.Menu;
using MenuItem = solroFen.Studio.Web.Entities.MenuItem;

namespace solroFen.Studio.Web.Import;

internal class ActionImporter
{
    /// <summary>
    /// Config kept for the importer's lifetime; ImportDefaultValues searches its Workflows.
    /// </summary>
    private Config bo;
    private readonly CustomPropertyImporter _customPropertyImporter;
    private readonly ModeImporter _modeImporter;
    private readonly DefaultValueImporter _defaultValueImporter;
    private readonly RouteImporter _routeImporter;

    public ActionImporter(Config config, IModeConverter modeConverter)
    {
        bo = config;
        _customPropertyImporter = new CustomPropertyImporter();
        _modeImporter = new ModeImporter(modeConverter);
        _defaultValueImporter = new DefaultValueImporter();  
        // Uses bo, so it must run after the field is assigned above; swapping the order would hand
        // RouteImporter a null config.
        _routeImporter = new RouteImporter(bo);
    }

    internal ImportResult<MenuAction> ImportMenuAction(WebAction jsonMenuAction, MenuItem parent)
    {
        var issues = new List<ImportIssue>();

        // The endpoint is resolved before the type branch because default values are looked up
        // through it further down.
        var menuAction = new MenuAction(parent.Menu)
        {
            Type = ImportActionType(jsonMenuAction.Type),
            Endpoint = _routeImporter.ImportEndpoint(jsonMenuAction.Endpoint, jsonMenuAction.Mode),
        };


        // These type checks are exact and case-sensitive, unlike ImportActionType, which parses
        // case-insensitively.
        if (jsonMenuAction.Type == "url")
        {
            menuAction.ActionMode = ActionMode.DynamicFileCreation;
            // A missing endpoint leaves an empty address rather than null.
            menuAction.Address = jsonMenuAction.Endpoint ?? string.Empty;
        }
        else if (jsonMenuAction.Type == "quickMenu")
        {
            menuAction.DisplayMode = DisplayMode.Contextual;
        }
        else
        {
            if (jsonMenuAction.Type == "internal")
            {
                // Issues from mode conversion are collected, not thrown, so one bad mode does not
                // stop the import.
                issues.AddRange(_modeImporter.ImportActionMode(menuAction, jsonMenuAction.Mode));
                menuAction.ClassFormula = jsonMenuAction.Function ?? string.Empty;
            }
            else
            {
                // Annahme: Ziel ist ein Workflow. Es kann auch Subworkflow sein
                if (jsonMenuAction.Mode is not (null or "dashboard" or "route_to_static_page"))
                    issues.AddRange(_modeImporter.ImportRouteMode(menuAction, jsonMenuAction.Mode));
            }
        }
        // Returns an empty list unless the endpoint leads to a known workflow and a databound
        // view, so actions without a resolvable target get no default values.
        var defaultValues = ImportDefaultValues(menuAction.Endpoint, jsonMenuAction.DefaultValues, menuAction.Solution);
        foreach (var dafaultValue in defaultValues)
        {
            menuAction.DefaultValues.Add(dafaultValue);
        }

        foreach (var jsonFilter in jsonMenuAction.Filters)
        {
           // Menu filters are owned by the parent item's menu, not by the action itself.
           menuAction.Filters.Add(ImportFilter(jsonFilter, parent.Menu));
        }
        return new ImportResult<MenuAction>(menuAction,issues);
    }

    internal ImportResult<Entities.CockpitAction> ImportCockpitAction(CockpitAction jsonCockpitAction, Entities.Cockpit cockpit)
    {
        var issues = new List<ImportIssue>();

        var cockpitAction = new Entities.CockpitAction(cockpit)
        {
            Type = ImportActionType(jsonCockpitAction.Type),
            Endpoint = _routeImporter.ImportEndpoint(jsonCockpitAction.Endpoint, jsonCockpitAction.Mode)
        };
        
        if (jsonCockpitAction.Type == "url")
        {
            cockpitAction.ActionMode = ActionMode.DynamicFileCreation;
            cockpitAction.Address = jsonCockpitAction.Endpoint ?? string.Empty;
        }
        else if (jsonCockpitAction.Type == "quickMenu")
        {
            cockpitAction.DisplayMode = DisplayMode.Contextual;
        }
        else
        {
            if (jsonCockpitAction.Type == "internal")
            {
                issues.AddRange(_modeImporter.ImportActionMode(cockpitAction, jsonCockpitAction.Mode));
                cockpitAction.ClassFormula = jsonCockpitAction.Function ?? string.Empty;
            }
            else
            {
                // Annahme: Ziel ist ein Workflow. Es kann auch Subworkflow sein
                if (jsonCockpitAction.Mode is not (null or "dashboard" or "route_to_static_page"))
                    issues.AddRange(_modeImporter.ImportRouteMode(cockpitAction, jsonCockpitAction.Mode));
            }
        }
        var defaultValues = ImportDefaultValues(cockpitAction.Endpoint, jsonCockpitAction.DefaultValues, cockpitAction.Solution);
        foreach (var dafaultValue in defaultValues)
        {
            cockpitAction.DefaultValues.Add(dafaultValue);
        }

        foreach (var jsonFilter in jsonCockpitAction.Filters)
        {
            // Here the cockpit action is passed as the filter's owner, which selects the
            // CockpitItem overload.
            cockpitAction.Filters.Add(ImportFilter(jsonFilter, cockpitAction));
        }
        return new ImportResult<Entities.CockpitAction>(cockpitAction,issues);
    }

    /// <summary>
    /// Exits early with an empty list when the route is null, no workflow has the route's
    /// WorkflowName, or the named view is missing or not databound. Each JSON default value is then
    /// imported against that view's Binding.
    /// </summary>
    private List<DefaultValue> ImportDefaultValues(Endpoint? route, List<Json.DefaultValue> defaultValues, Solution solution)
    {
        if (route == null)
        {
            return new List<DefaultValue>();
        }
        var workflow = bo.Workflows.FirstOrDefault(w => w.Name == route.WorkflowName);
        if (workflow == null)
        {
            return new List<DefaultValue>();
        }
        // When no key matches, FirstOrDefault yields a default pair whose Value is null, so the
        // cast gives null just as it does for a view that is not databound.
        var targetView = workflow.Views.FirstOrDefault(v => v.Key == route.ViewName).Value as Json.DataboundView;
        if (targetView == null)
        {
            return new List<DefaultValue>();
        }
        var dafaultValues = new List<DefaultValue>();
        foreach (var jsonDefaultValue in defaultValues)
        {
            dafaultValues.Add(_defaultValueImporter.ImportDefaultValue(jsonDefaultValue, solution, targetView.Binding));
        }

        return dafaultValues;
    }
    
    /// <summary>
    /// First tries a case-insensitive enum parse, so a member name in any casing or a numeric
    /// string succeeds. Otherwise "url" maps to OpenSolutionEntity and every other value, null
    /// included, falls back to RouteToWorkflow.
    /// </summary>
    private static ActionType ImportActionType(string? type)
    {
        if (Enum.TryParse(type, true, out ActionType result))
            return result;
        return type == "url" ? ActionType.OpenSolutionEntity : ActionType.RouteToWorkflow;
    }

    private MenuFilter ImportFilter(Filter jsonFilter, Menu menu)
    {
        var menuFilter = new MenuFilter(menu)
        {
            Name = jsonFilter.Name,
            FilterFile = jsonFilter.File
        };

        // Custom properties are applied after construction, so they are added on top of the name
        // and file already set.
        _customPropertyImporter.ImportCustomProperties(menuFilter, jsonFilter.CustomProperties);
        return menuFilter;
    }

    private CockpitFilter ImportFilter(Filter jsonFilter, CockpitItem parent)
    {
        var cockpitFilter = new CockpitFilter(parent)
        {
            Name = jsonFilter.Name,
            FilterFile = jsonFilter.File
        };

        // Same custom-property step as the menu overload, applied to the cockpit filter.
        _customPropertyImporter.ImportCustomProperties(cockpitFilter, jsonFilter.CustomProperties);
        return cockpitFilter;
    }
}
