/*
 * Reads and writes the older RouteViewData record shape into the same Route entity that
 * RouteParser uses. The only difference from RouteParser is the endpoint: here it sits in the
 * record's Route field and goes through LegacyRouteParser. Records of either shape therefore load
 * into identical Route entities. SaveRoute writes the older shape.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using System;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    [Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class RouteParser instead.")]
    internal class RouteViewParser
    {
        private readonly LegacyRouteParser _routeParser = new LegacyRouteParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal Route LoadRoute(RouteViewData routeData, Core.Entities.Workflow.Workflow workflow)
        {
            // The entity's Endpoint is filled from routeData.Route by the legacy parser; the other
            // fields and the input loop match RouteParser.LoadRoute.
            var route = new Route(workflow) { Id = routeData.Id, Name = routeData.Name, Endpoint = _routeParser.LoadRoute(routeData.Route), Position = routeData.Position, Size = routeData.Size, Mode = (DisplayMode)routeData.Mode };
            foreach (var inputData in routeData.Inputs)
            {
                route.Inputs.Add(new Input(route, inputData.Name, inputData.Description, (PortType)inputData.Type));
            }

            _customPropertiesParser.LoadCustomProperties(route, routeData);

            return route;
        }

        internal RouteViewData SaveRoute(Route route)
        {
            // The endpoint is written back through LegacyRouteParser.SaveRoute into the Route
            // field, so the output keeps the older record shape.
            var routeData = new RouteViewData { Id = route.Id, Name = route.Name, Route = _routeParser.SaveRoute(route.Endpoint), Position = route.Position, Size = route.Size, Mode = (int)route.Mode };
            foreach (var input in route.Inputs)
            {
                routeData.Inputs.Add(new InputData { Name = input.Name, Description = input.Description, Type = (int)input.Type });
            }

            _customPropertiesParser.SaveCustomProperties(route, routeData);

            return routeData;
        }
    }
}
