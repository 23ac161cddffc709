/*
 * Manages workflow routes: creation, deletion, simple property changes, the endpoint, and the
 * route's ordered list of setters. Simple properties go through the shared item modifier. Endpoint
 * changes and setter list changes are applied here directly, and each one adds an undo unit to the
 * workflow's undo manager and writes a log entry. Each undo action calls back into this class, and
 * that reverse operation records its own undo unit. For example, undoing a setter removal re-adds
 * the setter and records a removal in turn.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Routines.Properties;

namespace solroFen.Studio.Web.Routines.Managers;

internal class RouteManager : IRouteManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemModifier _modifier;
    private readonly IWorkflowItemRemover _remover;
    private readonly IWorkflowLogger _logger;

    public RouteManager(IWorkflowItemCreator creator, IWorkflowItemModifier modifier, IWorkflowItemRemover remover, IWorkflowLogger logger)
    {
        _creator = creator;
        _modifier = modifier;
        _remover = remover;
        _logger = logger;
    }

    public Route CreateRoute(Workflow workflow, Point position)
    {
        return _creator.CreateRootItem<Route>(workflow, position, "Route");
    }

    public void SetRouteMode(Route route, RouteMode routeMode)
    {
        _modifier.SetValue(route, nameof(Route.RouteMode), routeMode);
    }

    public void SetHandleAttribute(Route route, DomainAttribute attribute)
    {
        _modifier.SetValue(route, nameof(Route.HandleAttribute), attribute);
    }

    public void DeleteRoute(Route route)
    {
        _remover.Remove(route);
    }

    public void SetEndpoint(Route route, Endpoint endpoint)
    {
        // The public setter keeps the route's current display mode; the private variant also takes
        // a mode so that undo can restore both values together.
        this.SetEndpointInternal(route, endpoint, route.DisplayMode);
    }

    private void SetEndpointInternal(Route route, Endpoint endpoint, DisplayMode displayMode)
    {
        // When the endpoint is unchanged, nothing happens: no assignment, no undo unit and no log
        // entry; object.Equals also covers two nulls.
        if (object.Equals(route.Endpoint, endpoint))
        {
            return;
        }

        // The old endpoint and display mode are captured before they are overwritten, so the undo
        // closure can put them back.
        var currentEndpoint = route.Endpoint;
        var currentDisplayMode = route.DisplayMode;
        route.Endpoint = endpoint;
        route.DisplayMode = displayMode;

        // A null endpoint and a non-form endpoint both fail this test, so clearing the endpoint
        // forces MasterView even if another mode was requested.
        if (endpoint?.PointsToForm != true && route.DisplayMode != DisplayMode.MasterView)
        {
            // Display mode can only be set for Form endpoints
            route.DisplayMode = DisplayMode.MasterView;
        }

        // Undo calls SetEndpointInternal with the old pair, and that call records its own unit
        // pointing back to the new values.
        route.Workflow.UndoManager.Add(new UndoUnit(Translations.SetEndpoint, () => SetEndpointInternal(route, currentEndpoint, currentDisplayMode)));
        _logger.Log(route.Workflow, $"Set endpoint of route '{route.Name}' from '{currentEndpoint}' to '{endpoint}'.");
    }

    public void CreateSetter(Route route)
    {
        Setter setter = new(route);
        route.Setters.Add(setter);
        // Undoing a creation removes this same setter instance, which in turn records a unit to
        // add it back.
        route.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateSetter, () => RemoveSetterInternal(route, setter)));
        _logger.Log(route, $"Created new setter '{setter}' for route '{route}'.");
    }

    private void AddSetterInternal(Route route, Setter setter)
    {
        route.Setters.Add(setter);
        route.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateSetter, () => RemoveSetterInternal(route, setter)));
        this._logger.Log(route, $"Added setter '{setter}' to route '{route}'.");
    }

    private void RemoveSetterInternal(Route route, Setter setter)
    {
        route.Setters.Remove(setter);
        route.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateSetter, () => AddSetterInternal(route, setter)));
        this._logger.Log(route, $"Removed setter '{setter}' from route '{route}'.");
    }

    public void SetSetterAttribute(Setter setter, DomainAttribute attribute)
    {
        _modifier.SetValue(setter, nameof(Setter.Attribute), attribute);
    }

    public void SetSetterReferenceAttribute(Setter setter, DomainAttribute attribute)
    {
        _modifier.SetValue(setter, nameof(Setter.ReferenceAttribute), attribute);
    }

    public void SetSetterValue(Setter setter, string value)
    {
        _modifier.SetValue(setter, nameof(Setter.Value), value);
    }

    public void MoveSetter(Route route, int oldIndex, int newIndex)
    {
        // All checks run before the undo unit is added, so ignored moves leave no undo entry.
        if (oldIndex == newIndex)
        {
            // There is nothing to do
            return;
        }

        // Out-of-range indexes are ignored silently instead of throwing.
        if (oldIndex < 0 || oldIndex >= route.Setters.Count)
        {
            return;
        }

        if (newIndex < 0 || newIndex >= route.Setters.Count)
        {
            return;
        }

        // Add undo unit to restore from action
        route.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveSetter, () => this.MoveSetter(route, newIndex, oldIndex)));

        // The setter is read before the move so that the log names the one that moved; the undo
        // unit above calls MoveSetter with the two indexes swapped.
        var setter = route.Setters[oldIndex];
        route.Setters.Move(oldIndex, newIndex);
        _logger.Log(route, $"Moved setter '{setter}' in route '{route}' from position {oldIndex} to {newIndex}.");
    }

    public void DeleteSetter(Route route, Setter setter)
    {
        // Deletion goes through the shared remover, unlike the undo of CreateSetter, which removes
        // the setter from the list directly.
        _remover.Remove(setter);
    }

    public void SetDisplayMode(Route route, DisplayMode displayMode)
    {
        // Setting the mode here does not apply the MasterView rule that SetEndpointInternal
        // enforces for non-form endpoints.
        _modifier.SetValue(route, nameof(Route.DisplayMode), displayMode);
    }
}
