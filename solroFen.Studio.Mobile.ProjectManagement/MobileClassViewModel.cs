/*
 * Wraps one MobileClass for the project tree and the property grid. The constructor builds two
 * pickers whose candidate lists come from lambdas that read the project only when called. It then
 * fills the child nodes from the model's attributes and afterwards subscribes weakly to the
 * attribute collection and to every model property. Picker choices are copied into the model.
 * Model changes are copied back into the pickers, or re-raised for Title, Subtitle and
 * ExcludeFromProject, which read and write the model directly. Deletion is handed to the domain
 * manager.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.SolutionExplorer;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.ProjectManagement.Properties;

namespace solroFen.Studio.Mobile.ProjectManagement;

/// <summary>
/// Project-tree node for a mobile extension of a domain class; its children are the nodes of the
/// attribute extensions. Its two Reference properties and the model are kept in step in both
/// directions.
/// </summary>
public class MobileClassViewModel : SolutionItemViewModel
{
    /// <summary>
    /// Used only by Delete.
    /// </summary>
    private readonly IDomainManager _domainManager;
    /// <summary>
    /// Resolves one child view model per attribute extension.
    /// </summary>
    private readonly IApplicationKernel _kernel;

    public MobileClassViewModel(MobileClass mobileClass, IDomainManager domainManager, IApplicationKernel kernel) : base(mobileClass)
    {
        MobileClass = mobileClass;
        _domainManager = domainManager;
        _kernel = kernel;
        Icon = MobileClass.Icon;

        DomainClass = InitializeDomainClass(mobileClass);
        Thumbnail = InitializeThumbnail(mobileClass);

        // Reads MobileClass and _kernel, so both must be assigned first. It runs before the
        // collection handler is attached, so the initial children come only from this call.
        BuildAttributeExtensions();

        // The weak event managers let the model be observed without holding this view model alive.
        CollectionChangedEventManager.AddHandler(MobileClass.Attributes, Model_AttributesChanged);
        // An empty property name subscribes to every property of the model; Model_PropertyChanged
        // picks the names it handles.
        PropertyChangedEventManager.AddHandler(MobileClass, Model_PropertyChanged, string.Empty);
    }

    public MobileClass MobileClass { get; }

    public override string TypeName => Translations.ClassExtension;

    public override bool IsReadonly => true;
    public override bool CanBeRenamed => false;

    /// <summary>
    /// Picked values reach the model through the ReferencedItem handlers, and model changes are
    /// written back in Model_PropertyChanged.
    /// </summary>
    public Reference<DomainClass> DomainClass { get; }
    public Reference<ComplexAttribute> Thumbnail { get; }

    /// <summary>
    /// Pass-through to the model; the change notification comes from Model_PropertyChanged, not
    /// from the setter.
    /// </summary>
    public string Title
    {
        get => MobileClass.Title;
        set => MobileClass.Title = value;
    }
    public string Subtitle
    {
        get => MobileClass.Subtitle;
        set => MobileClass.Subtitle = value;
    }
    public bool ExcludeFromProject
    {
        get => MobileClass.ExcludeFromProject;
        set => MobileClass.ExcludeFromProject = value;
    }

    /// <summary>
    /// Example: if another extension of the project already extends Customer, Customer is left out
    /// of the list. This extension's own class stays in, because the e == mobileClass test lets it
    /// pass.
    /// </summary>
    private Reference<DomainClass> InitializeDomainClass(MobileClass mobileClass)
    {
        // The picker offers the classes of the solution that no other extension of the project
        // extends yet.
        var reference = new Reference<DomainClass>(new EntitySelector<DomainClass>(() => mobileClass.MobileProject.Solution.Classes.Where(c => mobileClass.MobileProject.ClassExtensions.All(e => e == mobileClass || e.DomainClass != c))).SelectEntity, mobileClass.DomainClass);
        // Only changes of ReferencedItem are handled; other property changes of the reference are
        // ignored.
        PropertyChangedEventManager.AddHandler(reference, DomainClass_ReferencedItemChanged, nameof(Reference<DomainClass>.ReferencedItem));
        return reference;
    }

    /// <summary>
    /// The lambda reads DomainClass on every call, so after the class changes the picker offers the
    /// new class's attributes. The current thumbnail is not cleared here.
    /// </summary>
    private Reference<ComplexAttribute> InitializeThumbnail(MobileClass mobileClass)
    {
        // The thumbnail is a file attribute of the extended class, possibly reached through its
        // references. Without a domain class the list is empty.
        var reference = new Reference<ComplexAttribute>(new AttributeSelector(() => mobileClass.DomainClass?.Attributes ?? [], AttributeType.File).SelectComplexAttribute, mobileClass.Thumbnail);
        PropertyChangedEventManager.AddHandler(reference, Thumbnail_ReferencedItemChanged, nameof(Reference<ComplexAttribute>.ReferencedItem));
        return reference;
    }

    /// <summary>
    /// Clears the nodes, then adds one node per attribute in model order; used at construction and
    /// on a Reset.
    /// </summary>
    private void BuildAttributeExtensions()
    {
        Items.Clear();

        foreach (var attribute in MobileClass.Attributes)
        {
            Items.Add(_kernel.Resolve<MobileAttributeViewModel>(attribute));
        }
    }

    /// <summary>
    /// The base entries come first. The class entry alone takes further arguments and is marked
    /// exclusive; the other four take only name, texts and icon.
    /// </summary>
    protected override List<PropertyDefinition> BuildPropertiesInternal()
    {
        var properties = base.BuildPropertiesInternal();

        properties.AddRange(
        [
            new PropertyDefinition(nameof(DomainClass), Translations.Class, Translations.ClassDescription, ViewModelImageId.ClassIcon, Translations.Domain, 0, -100)
            {
                IsExclusive = true
            },
            new PropertyDefinition(nameof(Title), Translations.Title, Translations.TitleDescription, ViewModelImageId.LabelIcon),
            new PropertyDefinition(nameof(Subtitle), Translations.Subtitle, Translations.SubtitleDescription, ViewModelImageId.LabelIcon),
            new PropertyDefinition(nameof(Thumbnail), Translations.Thumbnail, Translations.ThumbnailDescription, ViewModelImageId.ImageIcon),
            new PropertyDefinition(nameof(ExcludeFromProject), Translations.ExcludeFromProject, Translations.ExcludeClassFromProjectDescription, ViewModelImageId.ExcludeIcon)
        ]);

        return properties;
    }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
        var menu = base.BuildContextMenuInternal();

        menu.AddRange(
        [
            new MenuDefinition("DomainExtensions.AddAttribute", Translations.AddAttributeAccessText, null, MobileConstants.Commands.CreateAttributeExtension, ViewModelImageId.AttributeExtensionIcon, "0_Add", 0, ctx => ctx.SolutionExplorer.Count == 1, MobileClass),
            new MenuDefinition("DomainExtensions.RemoveClass", Translations.RemoveAccessText, null, "Pit.Studio.Delete", ViewModelImageId.DeleteIcon, "7_CopyPaste", 300),
            new MenuDefinition("SolutionExplorer.ShowProperties", Translations.ShowPropertiesAccessText, null, "Pit.Studio.ShowProperties", ViewModelImageId.PropertiesIcon, "9_Properties")
        ]);

        return menu;
    }

    /// <summary>
    /// Removal goes through the domain manager; the parent node drops this node when the
    /// project's list changes.
    /// </summary>
    public override void Delete()
    {
        // No node is removed here.
        _domainManager.RemoveClassExtension(MobileClass);
    }

    private void DomainClass_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
    {
        // Copies the picker's choice, null included, to the model.
        MobileClass.DomainClass = DomainClass.ReferencedItem;
    }

    private void Thumbnail_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
    {
        MobileClass.Thumbnail = Thumbnail.ReferencedItem;
    }

    /// <summary>
    /// Old items are handled before new ones, and new nodes are always appended at the end whatever
    /// their index. Example: a Move lists the item as both old and new, so its node is removed and
    /// a fresh one is added last.
    /// </summary>
    private void Model_AttributesChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (MobileAttribute attribute in e.OldItems?.OfType<MobileAttribute>() ?? [])
        {
            // Nodes are matched to attributes by reference; if no node matches, the attribute is
            // skipped.
            var model = Items.FirstOrDefault(i => i.SolutionItem == attribute);

            if (model != null)
            {
                Items.Remove(model);
            }
        }

        foreach (MobileAttribute attribute in e.NewItems?.OfType<MobileAttribute>() ?? [])
        {
            Items.Add(_kernel.Resolve<MobileAttributeViewModel>(attribute));
        }

        // A Reset carries no old or new items, so the children are rebuilt from the model.
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            BuildAttributeExtensions();
        }
    }

    private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Property names not listed here are ignored.
        switch (e.PropertyName)
        {
            case nameof(MobileClass.DomainClass):
                DomainClass.ReferencedItem = MobileClass.DomainClass;
                break;
            case nameof(MobileClass.Thumbnail):
                Thumbnail.ReferencedItem = MobileClass.Thumbnail;
                break;
            case nameof(MobileClass.Title):
                RaisePropertyChanged(nameof(Title));
                break;
            case nameof(MobileClass.Subtitle):
                RaisePropertyChanged(nameof(Subtitle));
                break;
            case nameof(MobileClass.ExcludeFromProject):
                RaisePropertyChanged(nameof(ExcludeFromProject));
                break;
        }
    }
}
