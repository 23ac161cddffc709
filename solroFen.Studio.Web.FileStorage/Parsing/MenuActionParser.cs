/*
 * Maps a menu's MenuAction to and from MenuActionData, covering its endpoint, its enum modes,
 * custom properties, filters and default values. Enums are stored as integers, except Type, which
 * is stored as its name. LoadAction rebuilds the nested filters and default values against the
 * owning menu and its solution. SaveAction walks the same collections in the same order, so list
 * order is kept across a round trip.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class MenuActionParser
    {
        private readonly EndpointParser _routeParser;
        private readonly MenuFilterParser _filterParser;
        private readonly DefaultValueParser _defaultValueParser;
        private readonly CustomPropertiesParser _customPropertiesParser;

        /// <summary>
        /// _customPropertiesParser must be created before the MenuFilterParser, which receives it
        /// in its constructor; swapping these lines would hand the filter parser a null reference.
        /// </summary>
        public MenuActionParser()
        {
            _routeParser = new EndpointParser();
            _customPropertiesParser = new CustomPropertiesParser();
            _filterParser = new MenuFilterParser(_customPropertiesParser);
            _defaultValueParser = new DefaultValueParser();
        }

        internal MenuAction LoadAction(MenuActionData actionData, Menu menu)
        {
            // The integer casts do no validation, so a stored number with no matching enum member
            // is kept as that number rather than rejected.
            MenuAction menuAction = new MenuAction(menu)
            {
                Id = actionData.Id,
                RouteMode = (RouteMode)actionData.RouteMode,
                Endpoint = _routeParser.LoadEndpoint(actionData.Route),
                ActionMode = (ActionMode)actionData.ActionMode,
                Address = actionData.Address,
                ClassFormula = actionData.ClassFormula,
                DisplayMode = (DisplayMode)actionData.DisplayMode
            };

            // Type is matched by the name that SaveAction writes. A null or unknown string leaves
            // Type at whatever the MenuAction constructor set, and a numeric string such as "2" is
            // accepted as that value.
            if (Enum.TryParse(actionData.Type, out ActionType actionType))
            {
                menuAction.Type = actionType;
            }

            _customPropertiesParser.LoadCustomProperties(menuAction, actionData);

            foreach (FilterData filterData in actionData.Filters)
            {
                MenuFilter menuFilter = _filterParser.LoadFilter(filterData, menu);
                menuAction.Filters.Add(menuFilter);
            }

            foreach (DefaultValueData defaultValueData in actionData.DefaultValues)
            {
                // Default values are resolved against the menu's solution, while filters are given
                // the menu itself.
                DefaultValue defaultValue = _defaultValueParser.LoadDefaultValue(defaultValueData, menu.Solution);
                menuAction.DefaultValues.Add(defaultValue);
            }

            return menuAction;
        }

        internal MenuActionData SaveAction(MenuAction action)
        {
            MenuActionData actionData = new MenuActionData
            {
                Id = action.Id,
                Type = action.Type.ToString(),
                Route = _routeParser.SaveEndpoint(action.Endpoint),
                RouteMode = (int)action.RouteMode,
                ActionMode = (int)action.ActionMode,
                Address = action.Address,
                ClassFormula = action.ClassFormula,
                DisplayMode = (int)action.DisplayMode
            };

            _customPropertiesParser.SaveCustomProperties(action, actionData);

            foreach (MenuFilter filter in action.Filters)
            {
                FilterData filterData = _filterParser.SaveFilter(filter);
                actionData.Filters.Add(filterData);
            }

            foreach (DefaultValue defaultValue in action.DefaultValues)
            {
                DefaultValueData defaultValueData = _defaultValueParser.SaveDefaultValue(defaultValue);
                actionData.DefaultValues.Add(defaultValueData);
            }

            return actionData;
        }
    }
}
