/*
 * Converts a cockpit action between its stored CockpitActionData form and the CockpitAction
 * entity, in both directions. Loading copies the plain fields, casts the stored integers to the
 * RouteMode, ActionMode and DisplayMode enums, and parses the type from text. It then builds the
 * filters and default values in stored order and applies custom properties last. Saving mirrors
 * this, writing enums back as integers and the type as its member name. Endpoints, filters,
 * default values and custom properties are each handed to the helper parser held in a field.
 */
using System;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class CockpitActionParser
    {
        private readonly CockpitFilterParser _cockpitFilterParser;
        private readonly EndpointParser _endpointParser = new EndpointParser();
        private readonly DefaultValueParser _defaultValueParser = new DefaultValueParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        public CockpitActionParser()
        {
            // A field initializer cannot refer to another instance field, so the filter parser is
            // built here. This hands it the same custom properties parser instance that this class
            // uses.
            _cockpitFilterParser = new CockpitFilterParser(_customPropertiesParser);
        }

        internal CockpitAction LoadAction(CockpitActionData actionData, Cockpit cockpit)
        {
            // The integer casts do not check range, so a stored number with no matching member
            // still becomes that number typed as the enum.
            var action = new CockpitAction(cockpit)
            {
                Id = actionData.Id,
                RouteMode = (RouteMode)actionData.RouteMode,
                Endpoint = _endpointParser.LoadEndpoint(actionData.Route),
                ActionMode = (ActionMode)actionData.ActionMode,
                Address = actionData.Address,
                ClassFormula = actionData.ClassFormula,
                DisplayMode = (DisplayMode)actionData.DisplayMode
            };

            // If the stored text is null or names no ActionType member, Type keeps the value the
            // CockpitAction constructor gave it. Numeric text such as "1" also parses.
            if (Enum.TryParse<ActionType>(actionData.Type, out var actionType))
            {
                action.Type = actionType;
            }

            // Each filter gets the new action as its parent. Filters must not be null, because
            // foreach over null throws.
            foreach (var filterData in actionData.Filters)
            {
                var filter = _cockpitFilterParser.LoadFilter(filterData, action);
                action.Filters.Add(filter);
            }

            foreach (var defaultValueData in actionData.DefaultValues)
            {
                // Default values resolve their attributes against the cockpit's solution, not
                // against the action.
                var defaultValue = _defaultValueParser.LoadDefaultValue(defaultValueData, cockpit.Solution);
                action.DefaultValues.Add(defaultValue);
            }

            // Custom properties are applied after all standard fields and child lists are filled.
            _customPropertiesParser.LoadCustomProperties(action, actionData);

            return action;
        }

        internal CockpitActionData SaveAction(CockpitAction action)
        {
            // Type is written with ToString, giving the member name that Enum.TryParse reads back
            // on load. The other enums are stored as their integer values.
            var actionData = new CockpitActionData
            {
                Id = action.Id,
                Type = action.Type.ToString(),
                Route = _endpointParser.SaveEndpoint(action.Endpoint),
                RouteMode = (int)action.RouteMode,
                ActionMode = (int)action.ActionMode,
                Address = action.Address,
                ClassFormula = action.ClassFormula,
                DisplayMode = (int)action.DisplayMode
            };

            foreach (var filter in action.Filters)
            {
                var filterData = _cockpitFilterParser.SaveFilter(filter);
                actionData.Filters.Add(filterData);
            }

            foreach (var defaultValue in action.DefaultValues)
            {
                var defaultValueData = _defaultValueParser.SaveDefaultValue(defaultValue);
                actionData.DefaultValues.Add(defaultValueData);
            }

            // Custom properties are written last, matching the load order.
            _customPropertiesParser.SaveCustomProperties(action, actionData);

            return actionData;
        }
    }
}
