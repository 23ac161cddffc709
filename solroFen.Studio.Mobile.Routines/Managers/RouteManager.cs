/*
 * Creates, edits and deletes Route items. Changing the endpoint, either by clearing it or by
 * setting one resolved through the locator, funnels into SetEndpointInternal. That method swaps
 * the route's inputs, rewires edges and records an undo unit holding the previous endpoint, inputs
 * and edge links. Display mode changes go through the generic modifier.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;
using solroFen.Studio.Mobile.Routines.Remove;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class RouteManager : IRouteManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemModifier _modifier;
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly IWorkflowItemLocator _locator;
    private readonly IWorkflowLogger _logger;

    public RouteManager(IWorkflowItemCreator creator,
        IWorkflowItemModifier modifier,
        IMobileWorkflowItemRemover remover,
        IWorkflowItemLocator locator,
        IWorkflowLogger logger)
    {
        _creator = creator;
        _modifier = modifier;
        _remover = remover;
        _locator = locator;
        _logger = logger;
    }

    public Route CreateRoute(Workflow workflow, Point position)
    {
        return _creator.CreateRootItem<Route>(workflow, position, nameof(Route));
    }

    public void ResetEndpoint(Route route)
    {
        // Clearing an endpoint that is already empty records no undo entry.
        if (route.Endpoint is null)
        {
            return;
        }

        SetEndpointInternal(route, null, [], []);
    }

    public async Task SetEndpointAsync(Route route, Mobile.Entities.Endpoint? endpoint)
    {
        if (Equals(route.Endpoint, endpoint))
        {
            return;
        }

        // Inputs of the resolved item are mirrored as new Input objects owned by the route, and a
        // null result leaves the route with no inputs; forward changes pass no edges, so the new
        // inputs start unconnected.
        MobileWorkflowItem? resolvedEndpoint = await _locator.ResolveEndpointAsync(endpoint!, route.Project);

        List<Input> inputs = [];
        foreach (Input input in resolvedEndpoint?.Inputs ?? Array.Empty<Input>())
        {
            inputs.Add(new Input(route,
                input.Name,
                input.Description,
                input.Type));
        }

        SetEndpointInternal(route, endpoint, inputs, []);
    }

    private void SetEndpointInternal(Route route,
        Mobile.Entities.Endpoint? endpoint,
        List<Input> inputs,
        List<EndingDataEdgeMetaData> edges)
    {
        // The current endpoint, the inputs, and each incoming edge paired with its input are
        // captured before anything changes, so the undo unit can restore the same objects and
        // reconnect the edges.
        Mobile.Entities.Endpoint? currentEndpoint = route.Endpoint;
        var currentInputs = route.Inputs.ToList();
        List<EndingDataEdgeMetaData> currentEdges = [];

        foreach (Input input in route.Inputs)
        {
            foreach (DataEdge edge in input.IncomingDataEdges)
            {
                currentEdges.Add(new EndingDataEdgeMetaData()
                {
                    Edge = edge,
                    Input = input
                });
            }
        }

        // Snapshots are iterated because the loop removes inputs and rewires edges; every old edge
        // is left in the workflow with no end port.
        foreach (Input input in route.Inputs.ToList())
        {
            input.IncomingDataEdges.ToList().ForEach(e => e.EndPort = null);
            route.Inputs.Remove(input);
        }

        route.Endpoint = endpoint;
        inputs.ForEach(i => route.Inputs.Add(i));
        // Only the undo path passes edge records, pointing each saved edge back at the input it
        // ended on.
        edges.ForEach(e => e.Edge.EndPort = e.Input);

        route.Workflow.UndoManager.Add(new UndoUnit(Translations.SetRoute, () =>
        {
            SetEndpointInternal(route, currentEndpoint, currentInputs, currentEdges);
        }));

        _logger.Log(route, $"Changed endpoint of route '{route}' from '{currentEndpoint}' to '{endpoint}'.");
    }

    public void SetMode(Route route, DisplayMode displayMode)
    {
        _modifier.SetValue(route, nameof(Route.Mode), displayMode);
    }

    public void DeleteRoute(Route route)
    {
        _remover.Remove(route);
    }
}
