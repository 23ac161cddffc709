/*
 * Converts a workflow's Route to and from RouteData, covering its mode, handle attribute, layout,
 * endpoint, display mode, setters and custom properties. Attributes are stored as simple
 * references and resolved on load against the workflow's solution, with null passed as the third
 * argument to LoadDomainAttribute. The route's Setters collection is stored under the name
 * DefaultValues; SaveSetters builds it, and LoadSetters rebuilds it once the route exists.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class RouteParser
    {
        private readonly AttributeParser _attributeParser = new AttributeParser();
        private readonly EndpointParser _endpointParser = new EndpointParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal Route LoadRoute(RouteData routeData, Core.Entities.Workflow.Workflow workflow)
        {
            // RouteMode and DisplayMode are plain integer casts, so an unknown stored number
            // becomes an unnamed enum value rather than an error.
            Route route = new Route(workflow)
            {
                Id = routeData.Id,
                Name = routeData.Name,
                RouteMode = (RouteMode)routeData.RouteMode,
                HandleAttribute = _attributeParser.LoadDomainAttribute(workflow.Solution, routeData.HandleAttribute, null),
                Position = routeData.Position,
                Size = routeData.Size,
                Endpoint = _endpointParser.LoadEndpoint(routeData.Endpoint),
                DisplayMode = (DisplayMode)routeData.DisplayMode
            };

            // Setters need the constructed route as their owner and take the solution from it,
            // which is why they are loaded after the initializer and not inside it.
            LoadSetters(routeData, route);

            _customPropertiesParser.LoadCustomProperties(route, routeData);

            return route;
        }

        private void LoadSetters(RouteData routeData, Route route)
        {
            foreach (SetterData setterData in routeData.DefaultValues)
            {
                // Each setter resolves both Attribute and ReferenceAttribute from the same
                // solution, while Value is copied as stored.
                Setter setter = new Setter(route)
                {
                    Id = setterData.Id,
                    Attribute = _attributeParser.LoadDomainAttribute(route.Solution, setterData.Attribute, null),
                    ReferenceAttribute = _attributeParser.LoadDomainAttribute(route.Solution, setterData.ReferenceAttribute, null),
                    Value = setterData.Value
                };

                route.Setters.Add(setter);
            }
        }

        internal RouteData SaveRoute(Route route)
        {
            // The handle attribute and the setter attributes are written in the simple form that
            // LoadDomainAttribute reads back.
            RouteData routeData = new RouteData
            {
                Id = route.Id,
                Name = route.Name,
                Endpoint = _endpointParser.SaveEndpoint(route.Endpoint),
                RouteMode = (int)route.RouteMode,
                HandleAttribute = _attributeParser.SaveSimpleAttribute(route.HandleAttribute),
                Position = route.Position,
                DefaultValues = SaveSetters(route),
                Size = route.Size,
                DisplayMode = (int)route.DisplayMode
            };

            _customPropertiesParser.SaveCustomProperties(route, routeData);

            return routeData;
        }

        private List<SetterData> SaveSetters(Route route)
        {
            // A route with no setters yields an empty list rather than null.
            List<SetterData> setterDatas = new List<SetterData>();

            foreach (Setter setter in route.Setters)
            {
                SetterData setterData = new SetterData
                {
                    Id = setter.Id,
                    Attribute = _attributeParser.SaveSimpleAttribute(setter.Attribute),
                    ReferenceAttribute = _attributeParser.SaveSimpleAttribute(setter.ReferenceAttribute),
                    Value = setter.Value
                };
                setterDatas.Add(setterData);
            }

            return setterDatas;
        }


    }
}
