/*
 * Connects a Route model to the workflow editor, keeping its endpoint reference and display mode
 * in step with the model. Edits from the editor go through the route manager: a newly picked
 * endpoint is written asynchronously, and the Mode setter calls SetMode. Model changes flow back
 * into the reference or raise Mode's change notice. The equality check in the endpoint handler
 * keeps that round trip from writing the same endpoint again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Controls.Routes;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Actions
{
  /// <summary>
  /// A route: the flow continues at the item its endpoint names, possibly in another workflow. The
  /// endpoint is picked in the route wizard; the manager also gives the route the inputs of its
  /// target.
  /// </summary>
  public class RouteViewModel : MobileRootWorkflowItemViewModel<Route>
  {
    private readonly IRouteManager _manager;

    public RouteViewModel(MobileWorkflowEditorViewModel editor, Route model, IRouteManager manager, IMobileWorkflowRepository repository) : base(editor, model)
    {
      _manager = manager;

      // Only items a route can point to are offered.
      Endpoint = new Reference<Endpoint>(new EndpointSelector(model.MobileProject, repository, i => i is IRouteTarget).SelectEndpoint, model.Endpoint);
      // The weak subscription listens only to ReferencedItem, so the reference does not keep this
      // view model alive.
      PropertyChangedEventManager.AddHandler(Endpoint, Endpoint_ReferencedItemChanged, nameof(Endpoint.ReferencedItem));
    }

    public override string TypeName => Translations.Route;

    public Reference<Endpoint> Endpoint { get; }

    public DisplayMode Mode
    {
      get => Model.Mode;
      // The setter raises no notice itself; Mode changes only when the model reports it in
      // Model_PropertyChanged.
      set => _manager.SetMode(Model, value);
    }

    /// <summary>
    /// The base returns no items, so the route's single control output is its own.
    /// </summary>
    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat([this]);

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();
      properties.AddRange(
      [
        new PropertyDefinition(nameof(Endpoint), Translations.Endpoint, Translations.EndpointDescription, "RouteIcon", Translations.General, -90, 0),
        new PropertyDefinition(nameof(Mode), Translations.Mode, Translations.ModeDescription, "ViewIcon", Translations.General, -80, 0)
      ]);
      return properties;
    }

    private void Endpoint_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
    {
      // The write is not awaited, so Model.Endpoint may still hold the old value when this handler
      // returns.
      if (!Equals(Endpoint.ReferencedItem, Model.Endpoint))
        _manager.SetEndpointAsync(Model, Endpoint.ReferencedItem).FireAndForget();
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      // Setting ReferencedItem re-enters Endpoint_ReferencedItemChanged, where the values are now
      // equal, so nothing is written back.
      if (e.PropertyName == nameof(Model.Endpoint))
        Endpoint.ReferencedItem = Model.Endpoint;
      else if (e.PropertyName == nameof(Model.Mode))
        RaisePropertyChanged(nameof(Mode));
    }
  }
}
