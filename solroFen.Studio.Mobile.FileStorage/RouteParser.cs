/*
 * Converts between RouteData and a Route entity. Scalar fields are copied directly, and the
 * endpoint goes through EndpointParser. Input ports are stored explicitly as name, description and
 * type, and they are recreated on load in the same order. Custom properties are handled by
 * CustomPropertiesParser after the ports.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class RouteParser
    {
        private readonly EndpointParser _endpointParser = new EndpointParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal Route LoadRoute(RouteData routeData, Core.Entities.Workflow.Workflow workflow)
        {
            var route = new Route(workflow) { Id = routeData.Id, Name = routeData.Name, Endpoint = _endpointParser.LoadEndpoint(routeData.Endpoint), Position = routeData.Position, Size = routeData.Size, Mode = (DisplayMode)routeData.Mode };
            // Unlike ListViewParser, ports here come from the record itself, so a route with no
            // stored inputs loads with none added here.
            foreach (var inputData in routeData.Inputs)
            {
                // The port type is stored as an int and cast back without a check; an unknown
                // number becomes an unnamed PortType value.
                route.Inputs.Add(new Input(route, inputData.Name, inputData.Description, (PortType)inputData.Type));
            }

            _customPropertiesParser.LoadCustomProperties(route, routeData);

            return route;
        }

        internal RouteData SaveRoute(Route route)
        {
            var routeData = new RouteData { Id = route.Id, Name = route.Name, Endpoint = _endpointParser.SaveEndpoint(route.Endpoint), Position = route.Position, Size = route.Size, Mode = (int)route.Mode };
            // Only the Inputs collection is written, which is what LoadRoute reads back.
            foreach (var input in route.Inputs)
            {
                routeData.Inputs.Add(new InputData { Name = input.Name, Description = input.Description, Type = (int)input.Type });
            }

            _customPropertiesParser.SaveCustomProperties(route, routeData);

            return routeData;
        }
    }
}
