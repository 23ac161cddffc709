/*
 * Binds a Route entity to the web workflow editor. The route's endpoint, mode, handle attribute
 * and display mode are exposed as reference and enum selectors, and each selector's change handler
 * sends the new value to the route manager. Model property changes flow back into those selectors.
 * The Setters collection mirrors the model's setters through a weak collection-changed
 * subscription. The property list depends on the route mode, the endpoint and the incoming edges.
 * A context-menu command resolves the route's endpoint and presents the target item.
 */
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Properties;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Route
{
    /// <summary>
    /// Represents a view-model for managing Route.
    /// </summary>
    public class RouteViewModel : WebWorkflowItemViewModel<Entities.Route>
    {
        /// <summary>
        /// In the code shown, the model is never written to directly; every edit goes through this
        /// manager, and the results come back through Model_PropertyChanged and
        /// Model_SettersChanged.
        /// </summary>
        private readonly IRouteManager _manager;
        private readonly IViewLocator _locator;
        private readonly IWorkflowItemPresenter _presenter;

        /// <summary>
        /// Gets the setters (snapshot synchronized with the model).
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SetterViewModel> Setters { get; } = new System.Collections.ObjectModel.ObservableCollection<SetterViewModel>();

        /// <summary>
        /// Initializes a new instance of the <see cref="RouteViewModel"/> class.
        /// </summary>
        public RouteViewModel(WebWorkflowEditorViewModel editor, Entities.Route model, IRouteManager manager, IViewLocator locator, IWorkflowItemPresenter presenter)
            : base(editor, model)
        {
            _manager = manager;
            _locator = locator;
            _presenter = presenter;

            // The weak event manager lets the model's setter collection notify this view-model
            // without keeping it alive.
            CollectionChangedEventManager.AddHandler(model.Setters, Model_SettersChanged);

            // Each Initialize method sets its selector's initial value before adding the change
            // handler, so building the view-model does not call back into the manager.
            Endpoint = InitializeEndpoint(model);
            RouteMode = InitializeRouteMode();
            HandleAttribute = InitializeHandleAttribute();
            DisplayMode = InitializeDisplayMode();

            // Runs after the collection subscription, so the snapshot starts in step with the
            // model and later changes are applied to it incrementally.
            ResetSetters();
        }

        public override string TypeName =>
            Translations.Route;

        /// <summary>
        /// A route that already references an endpoint cannot start further edges, even when the
        /// base class would allow it.
        /// </summary>
        public override bool IsEdgeSource =>
            base.IsEdgeSource && Endpoint.ReferencedItem == null;

        /// <summary>
        /// Gets the <see cref="Reference{TEndpoint}"/> to <see cref="Entities.Endpoint"/>.
        /// </summary>
        public Reference<Entities.Endpoint> Endpoint { get; }

        /// <summary>
        /// Gets the <see cref="EnumViewModel{TEnum}"/> over <see cref="RouteMode"/>.
        /// </summary>
        public EnumViewModel<RouteMode> RouteMode { get; }

        /// <summary>
        /// Gets the <see cref="Reference{TDomainAttribute}"/> to the handle <see cref="Core.Entities.Domain.DomainAttribute"/>.
        /// </summary>
        public Reference<Core.Entities.Domain.DomainAttribute> HandleAttribute { get; }

        /// <summary>
        /// Gets the <see cref="EnumViewModel{TDisplayMode}"/> over <see cref="Entities.DisplayMode"/>.
        /// </summary>
        public EnumViewModel<DisplayMode> DisplayMode { get; }

        /// <summary>
        /// Gets the <see cref="ICommand"/> to show the target item of the route.
        /// </summary>
        public ICommand ShowTargetItemCommand =>
            new Command(ShowTargetItem, CanShowTargetItem);

        private Reference<Entities.Endpoint> InitializeEndpoint(Entities.Route route)
        {
            var endpoint = Editor.CreateEndpointReference(route.Project, route.Endpoint);
            PropertyChangedEventManager.AddHandler(endpoint, Endpoint_ReferencedItemChanged, nameof(Reference<Entities.Endpoint>.ReferencedItem));
            return endpoint;
        }

        private EnumViewModel<RouteMode> InitializeRouteMode()
        {
            var selection = new EnumViewModel<RouteMode>(CreateRouteMode);
            // If the model's mode has no matching item, FirstOrDefault leaves the selector with
            // nothing selected.
            selection.SelectedItem = selection.Items.FirstOrDefault(i => i.Value == Model.RouteMode);
            PropertyChangedEventManager.AddHandler(selection, Mode_SelectedItemChanged, nameof(EnumViewModel<RouteMode>.SelectedItem));
            return selection;
        }

        private EnumItem<RouteMode> CreateRouteMode(RouteMode item) =>
            new()
            {
                Value = item,
                Description = EnumValueDisplayNames.ResourceManager.GetString(item.GetDeclaredName())
            };

        private Reference<Core.Entities.Domain.DomainAttribute> InitializeHandleAttribute()
        {
            // The candidate list is rebuilt on each call. It holds the Complex attributes of the
            // binding of the List that feeds this route, or is empty when no List feeds it.
            IEnumerable<Core.Entities.Domain.DomainAttribute> selectAttributes() =>
                GetSourceListViewBinding()?.Attributes.Where(a => a.ExternalAttributeType == ExternalAttributeType.Complex) ?? Array.Empty<Core.Entities.Domain.DomainAttribute>();

            var handle = new Reference<Core.Entities.Domain.DomainAttribute>(
                new AttributeSelector(selectAttributes, AttributeType.String).SelectDomainAttribute)
            {
                ReferencedItem = Model.HandleAttribute
            };
            PropertyChangedEventManager.AddHandler(handle, HandleAttribute_PropertyChanged, nameof(Reference<Core.Entities.Domain.DomainAttribute>.ReferencedItem));
            return handle;
        }

        private EnumViewModel<DisplayMode> InitializeDisplayMode()
        {
            // DisplayModeSelectable filters which display modes the selector offers.
            var selection = new EnumViewModel<DisplayMode>(CreateDisplayMode, DisplayModeSelectable);
            selection.SelectedItem = selection.Items.FirstOrDefault(d => d.Value == Model.DisplayMode);
            PropertyChangedEventManager.AddHandler(selection, DisplayMode_SelectedItemChanged, nameof(EnumViewModel<DisplayMode>.SelectedItem));
            return selection;
        }

        private EnumItem<DisplayMode> CreateDisplayMode(Entities.DisplayMode displayMode) =>
            new()
            {
                Value = displayMode,
                Description = EnumValueDisplayNames.ResourceManager.GetString(displayMode.GetDeclaredName())
            };

        private bool DisplayModeSelectable(DisplayMode displayMode)
        {
            // When the endpoint does not point to a form, Item is hidden. With no endpoint, every
            // mode is offered.
            if (Model.Endpoint != null && displayMode == Entities.DisplayMode.Item && !Model.Endpoint.PointsToForm)
                return false;

            return true;
        }

        private Core.Entities.Domain.DomainClass GetSourceListViewBinding()
        {
            // Only the first WebEdge ending at this route is considered. If its start item is not
            // a List, the result is null.
            var listsEdge = Model.Workflow.AllItems.OfType<Entities.WebEdge>().Where(t => t.EndItem == Model);
            return (listsEdge?.FirstOrDefault()?.StartItem as Entities.List)?.Binding;
        }

        protected override List<PropertyDefinition> BuildPropertiesOverride()
        {
            var list = base.BuildPropertiesOverride();

            // The last two numbers appear to position each entry: Endpoint is 0, RouteMode 1,
            // Setters 2, HandleAttribute 3 and DisplayMode 100.
            list.Add(new PropertyDefinition(nameof(Entities.Route.Endpoint), Translations.Endpoint, Translations.EndpointDescription, "RouteIcon", Translations.General, 0, 0));
            list.Add(new PropertyDefinition(nameof(Entities.Route.RouteMode), Translations.Mode, Translations.ModeDescription, "TypeIcon", Translations.General, 1, 0));
            // ExecuteProcedure and ShowDialog get the editable Setters list, and CreateInstance
            // gets HandleAttribute. Any other mode, including Undefined, gets neither, which is
            // why a mode change rebuilds the list.
            switch (Model.RouteMode)
            {
                case Entities.RouteMode.ExecuteProcedure:
                case Entities.RouteMode.ShowDialog:
                    list.Add(new ListPropertyDefinition(nameof(Entities.Route.Setters), Translations.Setters, Translations.SettersDescription, MoveSetter, CreateSetter, RemoveSetter, "EditAttributeIcon", Translations.General, 2, 0, false));
                    break;
                case Entities.RouteMode.CreateInstance:
                    list.Add(new PropertyDefinition(nameof(Entities.Route.HandleAttribute), Translations.HandleAttribute, Translations.HandleAttributeDescription, "EntityAttributeIcon", Translations.General, 3, 0));
                    break;
            }

            // DisplayMode appears only when no incoming edge starts at a Tab or Page and the
            // endpoint points to a view. A null endpoint counts as not pointing to a view.
            if (!Model.IncomingEdges.Any(e => e.StartItem is Entities.Tab or Entities.Page))
            {
                if (Model.Endpoint?.PointsToView ?? false)
                    list.Add(new PropertyDefinition(nameof(Entities.Route.DisplayMode), Translations.DisplayMode, Translations.DisplayModeDescription, "PlacementIcon", Translations.General, 100, 0));
            }

            return list;
        }

        private void CreateSetter() =>
            _manager.CreateSetter(Model);

        private void MoveSetter(int oldIndex, int newIndex) =>
            _manager.MoveSetter(Model, oldIndex, newIndex);

        private void RemoveSetter(object setter)
        {
            // The property grid passes an object. Anything other than a SetterViewModel is
            // ignored, and the delete goes through the manager using the wrapped Setter.
            if (setter is not SetterViewModel setterViewModel)
                return;

            _manager.DeleteSetter(Model, setterViewModel.Model);
        }

        protected override List<MenuDefinition> BuildContextMenuInternal()
        {
            var list = base.BuildContextMenuInternal();

            // Registers the navigation command under the Ctrl+T shortcut. Its availability comes
            // from CanShowTargetItem.
            list.Add(new MenuDefinition("Route.ShowTargetItem", Translations.ShowTargetItem, icon: "RouteIcon", group: "5_Navigation") { CommandDefinition = new CommandDefinition("Route.ShowTargetItem", ShowTargetItemCommand, "Ctrl+T") });

            return list;
        }

        private bool CanShowTargetItem() =>
            Model.Endpoint != null;

        private async void ShowTargetItem()
        {
            // The null check is repeated at execution time, and an endpoint the locator cannot
            // resolve also ends the command without presenting anything.
            if (Model.Endpoint == null)
                return;

            var targetItem = await _locator.ResolveEndpointAsync(Model.Endpoint, Model.Project);
            if (targetItem == null)
                return;

            await _presenter.PresentItemAsync(targetItem);
        }

        private void Model_SettersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    // Add, Remove and Replace share one path: old setters are removed by model
                    // match, then new ones are inserted at NewStartingIndex. For a plain Remove,
                    // NewItems is null, so only the removal runs.
                    e.OldItems?.OfType<Setter>().ToList().ForEach(i => RemoveSetter(i));
                    e.NewItems?.OfType<Setter>().ToList().ForEach(i => AddSetter(i, e.NewStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Moving by the model's indices keeps the order correct only because Setters
                    // holds the model's setters in the same order.
                    Setters.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ResetSetters();
                    break;
            }
        }

        private void AddSetter(Setter setter, int? index = null)
        {
            var viewModel = Editor.CreateViewModel<SetterViewModel>(setter, this);
            // A null index appends. ResetSetters relies on this to rebuild in model order.
            Setters.Insert(index ?? Setters.Count, viewModel);
        }

        private void RemoveSetter(Setter setter)
        {
            // Matching is by reference to the model Setter. A setter with no view-model is skipped
            // silently.
            var viewModel = Setters.FirstOrDefault(s => s.Model == setter);
            if (viewModel != null)
                Setters.Remove(viewModel);
        }

        private void ResetSetters()
        {
            Setters.Clear();
            foreach (var setter in Model.Setters)
                AddSetter(setter);
        }

        private void Endpoint_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property list is rebuilt because whether DisplayMode appears depends on the
            // endpoint.
            _manager.SetEndpoint(Model, Endpoint.ReferencedItem);
            BuildProperties();
        }

        private void Mode_SelectedItemChanged(object sender, PropertyChangedEventArgs e) =>
            _manager.SetRouteMode(Model, RouteMode.SelectedItem?.Value ?? Entities.RouteMode.Undefined);

        private void HandleAttribute_PropertyChanged(object sender, PropertyChangedEventArgs e) =>
            _manager.SetHandleAttribute(Model, HandleAttribute.ReferencedItem);

        private void DisplayMode_SelectedItemChanged(object sender, PropertyChangedEventArgs e) =>
            _manager.SetDisplayMode(Model, DisplayMode.SelectedItem?.Value ?? Entities.DisplayMode.Undefined);

        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The base handling runs first, then only this route's own properties are mapped back
            // onto their selectors.
            base.Model_PropertyChanged(sender, e);

            switch (e.PropertyName)
            {
                case nameof(Entities.Route.Endpoint):
                    // Keeps the reference in step when the model's endpoint changes, whether
                    // through the manager or otherwise.
                    Endpoint.ReferencedItem = Model.Endpoint;
                    break;
                case nameof(Entities.Route.RouteMode):
                    // A mode change both reselects the enum item and rebuilds the properties,
                    // since the Setters and HandleAttribute entries depend on the mode.
                    RouteMode.SelectedItem = RouteMode.Items.FirstOrDefault(i => i.Value == Model.RouteMode);
                    RaisePropertyChanged(nameof(RouteMode));

                    BuildProperties();
                    break;
                case nameof(Entities.Route.HandleAttribute):
                    HandleAttribute.ReferencedItem = Model.HandleAttribute;
                    break;
                case nameof(Entities.Route.DisplayMode):
                    // No rebuild is needed here, because no entry in the property list depends on
                    // the display mode.
                    DisplayMode.SelectedItem = DisplayMode.Items.FirstOrDefault(dm => dm.Value == Model.DisplayMode);
                    RaisePropertyChanged(nameof(DisplayMode));
                    break;
            }
        }
    }
}
