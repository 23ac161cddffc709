/*
 * Presents a MobileAttribute model as a solution-explorer item whose domain attribute and changed
 * route are edited through Reference objects shown in the property grid. Syncing runs both ways:
 * handlers on each Reference write the chosen item back into the model, and the model's
 * PropertyChanged handler pushes values into the references and raises view-model notifications.
 * All subscriptions go through WPF's PropertyChangedEventManager, so they are weak events.
 * Deletion is handed to the domain manager.
 */
using System.ComponentModel;
using System.Windows;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.SolutionExplorer;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Controls.Routes;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.ProjectManagement.Properties;

namespace solroFen.Studio.Mobile.ProjectManagement;

public class MobileAttributeViewModel : SolutionItemViewModel
{
    private readonly IDomainManager _domainManager;
    private readonly IMobileWorkflowRepository _workflowRepository;

    public MobileAttributeViewModel(MobileAttribute attribute, IDomainManager domainManager, IMobileWorkflowRepository workflowRepository) : base(attribute)
    {
        MobileAttribute = attribute;
        _domainManager = domainManager;
        _workflowRepository = workflowRepository;
        UpdateIcon();

        DomainAttribute = InitializeDomainAttribute(attribute);
        // Must run after _workflowRepository is assigned, because the endpoint selector built here
        // receives that field.
        ChangedRoute = InitializeChangedRoute(attribute);

        // An empty property name subscribes to changes of every model property;
        // Model_PropertyChanged then filters by name.
        PropertyChangedEventManager.AddHandler(MobileAttribute, Model_PropertyChanged, string.Empty);
    }

    public MobileAttribute MobileAttribute { get; }


    public override string TypeName => Translations.AttributeExtension;

    /// <summary>
    /// This flag is for the explorer item itself; the model's own read-only flag is exposed
    /// separately as IsModelReadonly.
    /// </summary>
    public override bool IsReadonly => true;
    public override bool CanBeRenamed => false;

    public Reference<DomainAttribute> DomainAttribute { get; }
    public Reference<Endpoint> ChangedRoute { get; }

    public bool IsModelReadonly
    {
        get => MobileAttribute.IsReadonly;
        set => MobileAttribute.IsReadonly = value;
    }
    public bool ExcludeFromProject
    {
        get => MobileAttribute.ExcludeFromProject;
        set => MobileAttribute.ExcludeFromProject = value;
    }


    // Methods
    private Reference<DomainAttribute> InitializeDomainAttribute(MobileAttribute mobileAttribute)
    {
        // The candidate lambda is evaluated when the selector runs, so it reflects the class's
        // current attributes: it offers domain-class attributes not yet linked by any attribute of
        // the mobile class. For example, domain attributes A, B and C, with A already linked,
        // gives B and C. With no domain class, the list is empty.
        var reference = new Reference<DomainAttribute>(new AttributeSelector(() => (mobileAttribute.MobileClass.DomainClass?.Attributes.Where(a => mobileAttribute.MobileClass.Attributes.All(e => e.DomainAttribute != a)) ?? []), AttributeType.All, null).SelectDomainAttribute, mobileAttribute.DomainAttribute);
        // Only ReferencedItem changes are copied into the model; other Reference notifications are
        // ignored.
        PropertyChangedEventManager.AddHandler(reference, DomainAttribute_ReferencedItemChanged, nameof(Reference<DomainAttribute>.ReferencedItem));

        return reference;
    }
    private Reference<Endpoint> InitializeChangedRoute(MobileAttribute mobileAttribute)
    {
        // The filter limits selectable endpoints to items implementing IActivator.
        var reference = new Reference<Endpoint>(new EndpointSelector(mobileAttribute.MobileProject, _workflowRepository, i=> i is IActivator).SelectEndpoint, mobileAttribute.ChangedRoute);
        PropertyChangedEventManager.AddHandler(reference, ChangedRoute_PropertyChanged, nameof(Reference<DomainClass>.ReferencedItem));
        return reference;
    }
    private void UpdateIcon() => Icon = MobileAttribute.Icon;

    private void ChangedRoute_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Writing the model raises its PropertyChanged, which Model_PropertyChanged answers by
        // reassigning the same item to the reference.
        MobileAttribute.ChangedRoute = ChangedRoute.ReferencedItem;
    }

    protected override List<PropertyDefinition> BuildPropertiesInternal()
    {
        var properties = base.BuildPropertiesInternal();

        properties.AddRange(
        [
            new PropertyDefinition(nameof(DomainAttribute), Translations.Attribute, Translations.AttributeDescription, ViewModelImageId.AttributeIcon, Translations.Domain, 0, -100)
            {
                IsExclusive = true
            },
            new PropertyDefinition(nameof(ChangedRoute), Translations.ChangedRoute, Translations.ChangedRouteDescription, ViewModelImageId.ActionIcon),
            new PropertyDefinition(nameof(IsModelReadonly), Translations.IsReadonly, Translations.IsReadonlyDescription, ViewModelImageId.LockIcon),
            new PropertyDefinition(nameof(ExcludeFromProject), Translations.ExcludeFromProject, Translations.ExcludeAttributeFromProjectDescription, ViewModelImageId.ExcludeIcon)
        ]);

        return properties;
    }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
        var menu = base.BuildContextMenuInternal();

        menu.AddRange(
        [
            new MenuDefinition("DomainExtensions.RemoveAttribute", Translations.RemoveAccessText, null, "Pit.Studio.Delete", ViewModelImageId.DeleteIcon, "7_CopyPaste", 300),
            new MenuDefinition("SolutionExplorer.ShowProperties", Translations.ShowPropertiesAccessText, null, "Pit.Studio.ShowProperties", ViewModelImageId.PropertiesIcon, "9_Properties")
        ]);

        return menu;
    }
    /// <summary>
    /// Removal goes through the domain manager rather than the base implementation.
    /// </summary>
    public override void Delete()
    {
        _domainManager.RemoveAttributeExtension(MobileAttribute);
    }

    private void DomainAttribute_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
    {
        MobileAttribute.DomainAttribute = DomainAttribute.ReferencedItem;
    }
    private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(MobileAttribute.DomainAttribute):
                // The icon is re-read here because UpdateIcon otherwise runs only in the
                // constructor.
                DomainAttribute.ReferencedItem = MobileAttribute.DomainAttribute;
                UpdateIcon();
                break;
            // The model's IsReadonly is surfaced as IsModelReadonly, because the view model's own
            // IsReadonly is fixed to true.
            case nameof(MobileAttribute.IsReadonly):
                RaisePropertyChanged(nameof(IsModelReadonly));
                break;
            case nameof(MobileAttribute.ChangedRoute):
                ChangedRoute.ReferencedItem = MobileAttribute.ChangedRoute;
                break;
            // ExcludeFromProject is a pass-through, so the view model raises its own notification
            // for bindings.
            case nameof(MobileAttribute.ExcludeFromProject):
                RaisePropertyChanged(nameof(ExcludeFromProject));
                break;
        }
    }
}
