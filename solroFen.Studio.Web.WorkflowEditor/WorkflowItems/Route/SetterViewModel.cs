/*
 * Presents a route's Setter in the workflow editor as an attribute reference, a reference
 * attribute and a string value, all shown in the property grid. Attribute choices come from the
 * domain class bound to the view the parent route targets. That view is found through the route's
 * endpoint, in an open editor of the same project or a loaded .swf file, or otherwise through an
 * edge leaving the setter's route. Reference attribute choices come from the reference class of
 * the chosen attribute. Edits are written through IRouteManager, and model change notifications
 * copy values back into the references.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Route;

/// <summary>
/// View model for a <see cref="Setter" /> workflow item.
/// </summary>
public class SetterViewModel : WebWorkflowItemViewModel<Setter>
{
    /// <summary>
    /// Writes to the Setter go through this manager, from the Value setter and both reference
    /// handlers, rather than by assigning to Model directly.
    /// </summary>
    private readonly IRouteManager _manager;
    /// <summary>
    /// Used only when the endpoint's workflow is not open in any editor and has to be loaded from
    /// its file.
    /// </summary>
    private readonly IWebWorkflowRepository _workflowRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="SetterViewModel" /> class.
    /// </summary>
    /// <param name="editor">The parent editor view model.</param>
    /// <param name="route">The parent route view model.</param>
    /// <param name="model">The setter model.</param>
    /// <param name="manager">The model manager.</param>
    /// <param name="workflowRepository">The workflow repository.</param>
    public SetterViewModel(WebWorkflowEditorViewModel editor, RouteViewModel route, Setter model, IRouteManager manager, IWebWorkflowRepository workflowRepository)
        : base(editor, model)
    {
        _manager = manager;
        _workflowRepository = workflowRepository;

        // The attribute selector reads Route.Endpoint when it is queried, so Route must be
        // assigned before the references can offer choices.
        Route = route;
        Attribute = InitializeAttribute();
        ReferenceAttribute = InitializeReferenceAttribute();
    }

    /// <summary>
    /// Gets the parent route view model.
    /// </summary>
    public RouteViewModel Route { get; }

    /// <inheritdoc />
    public override string Icon => "EditAttributeIcon";

    /// <inheritdoc />
    public override string TypeName => Translations.Setter;

    /// <inheritdoc />
    public override bool CanBeTranslated => false;

    /// <inheritdoc />
    public override bool CanBeRenamed => false;

    /// <inheritdoc />
    public override bool IsEdgeSource => false;

    /// <inheritdoc />
    public override bool IsEdgeTarget => false;

    /// <summary>
    /// Gets an object representing the <see cref="DomainAttribute" /> assigned to the setter.
    /// </summary>
    public Reference<DomainAttribute> Attribute { get; }

    /// <summary>
    /// Gets an object representing the <see cref="DomainAttribute" /> assigned to the setter's <see cref="Attribute" />.
    /// </summary>
    public Reference<DomainAttribute> ReferenceAttribute { get; }

    /// <summary>
    /// Gets or sets the value of the setter.
    /// </summary>
    public string Value
    {
        get => Model.Value;
        // Model.Value is not assigned here; the resulting model notification reaches
        // Model_PropertyChanged, which raises Value for the view.
        set => _manager.SetSetterValue(Model, value);
    }

    private Reference<DomainAttribute> InitializeAttribute()
    {
        // The lambda runs each time choices are requested, so it reflects the current endpoint;
        // with no resolvable binding it yields an empty list instead of null.
        var selector = AttributeSelector.Create(() => GetEndpointBinding()?.Attributes ?? [], (AttributeType.PropertyAttributes | AttributeType.HandlerAttributes | AttributeType.AuthorizationPolicies));
        // ReferencedItem is set in the initializer before the handler is attached, so loading the
        // stored value does not write back to the manager.
        var reference = new Reference<DomainAttribute>(selector.SelectDomainAttribute)
                        {
                            ReferencedItem = Model.Attribute
                        };

        reference.PropertyChanged += Attribute_PropertyChanged;

        return reference;
    }

    private Reference<DomainAttribute> InitializeReferenceAttribute()
    {
        // Choices depend on the attribute currently selected in Attribute; if none is selected or
        // it has no ReferenceClass, the list is empty.
        var selector = AttributeSelector.Create(() => Attribute.ReferencedItem?.ReferenceClass?.Attributes ?? [], (AttributeType.PropertyAttributes | AttributeType.HandlerAttributes | AttributeType.AuthorizationPolicies));
        var reference = new Reference<DomainAttribute>(selector.SelectDomainAttribute)
                        {
                            ReferencedItem = Model.ReferenceAttribute
                        };

        reference.PropertyChanged += ReferenceAttribute_PropertyChanged;

        return reference;
    }

    private DomainClass? GetEndpointBinding()
    {
        // An endpoint set on the parent route takes precedence; without one, the target is taken
        // from the edge that starts at the model's route.
        var endpoint = Route.Endpoint.ReferencedItem;
        if (endpoint is null)
        {
            return GetEndpointBindingByEdge(Model.Route);
        }

        return GetEndpointBindingByRoute(endpoint);
    }

    private DomainClass? GetEndpointBindingByRoute(Endpoint route)
    {
        // An endpoint missing either name cannot identify a view, so no binding is returned.
        if (route.WorkflowName == string.Empty || route.ViewName == string.Empty)
        {
            return null;
        }

        // Try to find the workflow in project stores
        var workflow = Model.Solution.Workspace.Editors.OfType<solroFen.Studio.Core.Entities.Workflow.WorkflowEditor>()
                            .Where(e => e.File.Project.Id == Model.Project.Id)
                            .Select(e => e.Workflow)
                            .FirstOrDefault(w => w != null && w.Name == route.WorkflowName);
        
        // If not found in stores, try to load from file
        if (workflow is null)
        {
            // Matches a project file with a case-insensitive .swf extension whose name without
            // extension equals the workflow name, for example Orders.swf for workflow Orders; the
            // first match wins.
            var workflowFile = Model.Project.AllItems.OfType<FileAsset>()
                                   .FirstOrDefault(i => i.Name.EndsWith(".swf", System.StringComparison.OrdinalIgnoreCase) && i.NameWithoutExtension == route.WorkflowName);
            
            if (workflowFile is null)
            {
                return null;
            }

            // Load workflow synchronously using Task.Run to avoid deadlock
            workflow = Task.Run(async () => await _workflowRepository.LoadWorkflowAsync(workflowFile)).Result;
        }

        if (workflow is not null)
        {
            // The view is matched by exact name; an item with that name that is not a
            // DataboundView gives null, as does no match.
            var view = workflow.Items.FirstOrDefault(i => i.Name == route.ViewName) as DataboundView;
            if (view is not null)
            {
                return view.Binding;
            }
        }

        return null;
    }

    private DomainClass? GetEndpointBindingByEdge(Entities.Route route)
    {
        // Only the first WebEdge whose StartItem is this route is considered; if its EndItem is
        // not a DataboundView, no binding is found.
        var view = route.Workflow.AllItems.OfType<WebEdge>()
                        .FirstOrDefault(t => t.StartItem == route)
                        ?.EndItem as DataboundView;

        if (view is not null)
        {
            return view.Binding;
        }

        return null;
    }

    /// <summary>
    /// Builds the properties that are displayed in the property grid.
    /// </summary>
    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
        var definitions = base.BuildPropertiesOverride();
        definitions.Add(new PropertyDefinition(nameof(Attribute), Translations.Attribute, Translations.AttributeDescription, "AttributeIcon"));

        // The reference attribute row appears only when the chosen attribute points to a class
        // whose attributes can be selected.
        if (Attribute?.ReferencedItem?.ReferenceClass is not null)
        {
            definitions.Add(new PropertyDefinition(nameof(ReferenceAttribute), Translations.ReferenceAttribute, Translations.ReferenceAttributeDescription, "AttributeIcon"));
        }
        definitions.Add(new PropertyDefinition(nameof(Value), Translations.Value, Translations.ValueDescription, "PropertiesIcon"));

        return definitions;
    }

    /// <inheritdoc />
    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        base.Model_PropertyChanged(sender, e);

        switch (e.PropertyName)
        {
            case nameof(Entity.Name):
                RaisePropertyChanged(nameof(Entity.Name));
                break;
#pragma warning disable CA1416
            // The model properties share these names, so nameof of the view model properties
            // matches the model's notifications and keeps each reference in step with the model.
            case nameof(Attribute):
                Attribute.ReferencedItem = Model.Attribute;
                break;
            case nameof(ReferenceAttribute):
                ReferenceAttribute.ReferencedItem = Model.ReferenceAttribute;
                break;
            case nameof(Value):
                RaisePropertyChanged(nameof(Value));
                break;
#pragma warning restore CA1416
            default:
                break;
        }
    }

    private void Attribute_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Any property change on the reference forwards its current item, so the model is updated
        // whenever the selection changes.
        _manager.SetSetterAttribute(Model, Attribute.ReferencedItem);
    }

    private void ReferenceAttribute_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        _manager.SetSetterReferenceAttribute(Model, ReferenceAttribute.ReferencedItem);
    }
}
