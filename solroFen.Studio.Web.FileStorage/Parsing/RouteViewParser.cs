/*
 * Reads and writes Route entities in the RouteViewData layout, which keeps the endpoint as a
 * LegacyRouteData record instead of passing it through EndpointParser. The class carries an
 * Obsolete attribute that names RouteParser as its replacement, and both produce the same Route
 * type with setters and custom properties handled alike. Unlike RouteParser, this class neither
 * reads nor writes DisplayMode. Endpoints are converted field for field between Endpoint and
 * LegacyRouteData by the private LoadEndpoint and SaveEndpoint helpers, and each passes null
 * through.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    [Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class RouteParser instead.")]
    internal class RouteViewParser
    {
        private readonly AttributeParser _attributeParser = new AttributeParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal Route LoadRoute(RouteViewData routeViewData, Core.Entities.Workflow.Workflow workflow)
        {
            Route route = new Route(workflow)
            {
                Id = routeViewData.Id,
                Name = routeViewData.Name,
                RouteMode = (RouteMode)routeViewData.RouteMode,
                HandleAttribute = _attributeParser.LoadDomainAttribute(workflow.Solution, routeViewData.HandleAttribute, null),
                Position = routeViewData.Position,
                Size = routeViewData.Size,
                Endpoint = LoadEndpoint(routeViewData.Route)
            };

            // Setters come after the initializer because each one needs the finished route as its
            // owner and its Solution for attribute lookup.
            LoadSetters(routeViewData, route);

            _customPropertiesParser.LoadCustomProperties(route, routeViewData);

            return route;
        }

        private void LoadSetters(RouteViewData routeViewData, Route route)
        {
            foreach (SetterData setterData in routeViewData.DefaultValues)
            {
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

        /// <summary>
        /// A missing legacy route yields a null Endpoint, so a route saved without a target loads
        /// back without one; otherwise the five names are copied as they are.
        /// </summary>
        private Endpoint? LoadEndpoint(LegacyRouteData? route)
        {
            if (route is null)
            {
                return null;
            }
            return new Endpoint
            {
                WorkflowName = route.WorkflowName,
                ViewName = route.ViewName,
                TabName = route.TabName,
                CockpitName = route.CockpitName,
                LandingPageName = route.LandingPageName
            };
        }

        /// <summary>
        /// The route's setters are written under DefaultValues as a new list, which is empty when
        /// the route has no setters.
        /// </summary>
        internal RouteViewData SaveRoute(Route route)
        {
            RouteViewData routeViewData = new RouteViewData
            {
                Id = route.Id,
                Name = route.Name,
                Route = SaveEndpoint(route.Endpoint),
                RouteMode = (int)route.RouteMode,
                HandleAttribute = _attributeParser.SaveSimpleAttribute(route.HandleAttribute),
                Position = route.Position,
                DefaultValues = SaveSetters(route),
                Size = route.Size
            };

            _customPropertiesParser.SaveCustomProperties(route, routeViewData);

            return routeViewData;
        }

        private List<SetterData> SaveSetters(Route route)
        {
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

        /// <summary>
        /// Mirror of LoadEndpoint: only the workflow, view, tab, cockpit and landing page names are
        /// written, so this format carries only these five fields of an endpoint.
        /// </summary>
        private LegacyRouteData? SaveEndpoint(Endpoint? endpoint)
        {
            if (endpoint is null)
            {
                return null;
            }
            return new LegacyRouteData
            {
                WorkflowName = endpoint.WorkflowName,
                ViewName = endpoint.ViewName,
                TabName = endpoint.TabName,
                CockpitName = endpoint.CockpitName,
                LandingPageName = endpoint.LandingPageName
            };
        }
    }
}
