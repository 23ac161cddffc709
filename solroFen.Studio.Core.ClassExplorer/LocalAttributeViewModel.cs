/*
 * View model that presents one local attribute in the class explorer, exposing three editable
 * references: the mapped remote attribute, the reference class and the back reference. Each
 * reference gets its candidates from a callback that is evaluated when a selection is made. A
 * change to any reference's ReferencedItem is forwarded to the local class manager. Change
 * notifications from the model are mirrored back into the references and into this view model's
 * own notifications. The property rows are rebuilt from the attribute's remote type, so the
 * reference rows appear or disappear as that type changes.
 */
#nullable enable
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Classes;
using System.ComponentModel;

namespace solroFen.Studio.Core.ClassExplorer;

public class LocalAttributeViewModel : LocalObjectViewModel
{
    private readonly Workspace _workspace;
    private readonly ILocalClassManager _localClassManager;

    public LocalAttributeViewModel(LocalClass localClass, LocalAttribute localAttribute, Workspace workspace, ILocalClassManager localClassManager)
        : base(localAttribute)
    {
        LocalClass = localClass;
        LocalAttribute = localAttribute;
        Name = localAttribute.Name;
        _workspace = workspace;
        _localClassManager = localClassManager;

        // The selector is handed a method group rather than a list, so it reads the owning class's
        // current remote attributes each time it is used.
        var remoteAttributeSelector = new EntitySelector<RemoteAttribute>(GetRemoteAttributes);
        RemoteAttribute = new(remoteAttributeSelector.SelectEntity, LocalAttribute.RemoteAttribute, "AttributeIcon");
        // Only ReferencedItem changes are handled here. PropertyChangedEventManager subscribes
        // weakly, so the reference does not keep this view model alive.
        PropertyChangedEventManager.AddHandler(RemoteAttribute, RemoteAttribute_PropertyChanged, nameof(Reference<RemoteAttribute>.ReferencedItem));

        var localClassSelector = new EntitySelector<LocalClass>(GetReferenceClasses);
        ReferenceClass = new(localClassSelector.SelectEntity, LocalAttribute.ReferenceClass, "ClassIcon");
        PropertyChangedEventManager.AddHandler(ReferenceClass, ReferenceClass_PropertyChanged, nameof(Reference<LocalClass>.ReferencedItem));

        var attributeSelector = new AttributeSelector(GetBackReferences);
        BackReference = new(attributeSelector.SelectDirectAttribute, LocalAttribute.BackReference, "AttributeIcon");
        PropertyChangedEventManager.AddHandler(BackReference, BackReference_PropertyChanged, nameof(Reference<LocalAttribute>.ReferencedItem));

        // Runs after all three references are assigned, because the property definitions refer to
        // them by name.
        BuildProperties();

        // An empty property name subscribes to every property change raised by the model.
        PropertyChangedEventManager.AddHandler(LocalAttribute, Model_PropertyChanged, string.Empty);
    }

    public LocalClass LocalClass { get; }
    public LocalAttribute LocalAttribute { get; }
    public Reference<RemoteAttribute> RemoteAttribute { get; }
    public Reference<LocalClass> ReferenceClass { get; }
    public Reference<LocalAttribute> BackReference { get; }

    /// <summary>
    /// The attribute is valid only when its owning class is mapped to a remote class and the
    /// attribute itself is mapped to a remote attribute.
    /// </summary>
    public override bool IsValid => LocalClass.RemoteClass is not null && LocalAttribute.RemoteAttribute is not null;
    public override string DisplayName => $"{Name} ({LocalAttribute.RemoteAttributePrintName})";
    public override string TypeName => Resources.Translations.Attribute;
    /// <summary>
    /// Falls back to the default enum value when there is no attribute. Falls back to
    /// "AttributeIcon" when that enum member has no HasIconAttribute.
    /// </summary>
    public override string? Icon => (LocalAttribute?.RemoteAttributeType ?? default(RemoteAttributeType)).GetAttributeOfType<HasIconAttribute>()?.Icon ?? "AttributeIcon";

    /// <summary>
    /// Case-insensitive substring match on the name or the remote print name. For example, filter
    /// "id" matches the name "OrderId".
    /// </summary>
    public override bool MatchesFilter(string filter) => Name.Contains(filter, StringComparison.OrdinalIgnoreCase) || (LocalAttribute.RemoteAttributePrintName?.Contains(filter, StringComparison.OrdinalIgnoreCase) ?? false);

    /// <summary>
    /// Yields nothing while the owning class has no remote class.
    /// </summary>
    private IEnumerable<RemoteAttribute> GetRemoteAttributes() => LocalClass.RemoteClass?.Attributes ?? Enumerable.Empty<RemoteAttribute>();

    private IEnumerable<LocalClass> GetReferenceClasses() => _workspace.ActiveSolution?.Classes ?? Enumerable.Empty<LocalClass>();

    /// <summary>
    /// For an attribute Orders on Customer that references Order, the candidates are Order's
    /// ManyToOne attributes whose ReferenceClass is Customer. The result is empty when no reference
    /// class is set.
    /// </summary>
    private IEnumerable<LocalAttribute> GetBackReferences() => LocalAttribute.ReferenceClass?.Attributes
        .Where(a => a.ReferenceClass == LocalAttribute.OwningClass && a.RemoteAttributeType == RemoteAttributeType.ManyToOne) ?? [];

    /// <summary>
    /// The remote attribute row is always added. The reference class row is added only for
    /// ManyToOne or OneToMany, and the back reference row only for OneToMany.
    /// </summary>
    protected override List<PropertyDefinition> BuildPropertiesInternal()
    {
        var list = base.BuildPropertiesInternal();

        // Remote Attributes
        list.Add(new PropertyDefinition(nameof(RemoteAttribute), Resources.Translations.RemoteAttribute, Resources.Translations.RemoteAttributeDescription, "AttributeIcon", Resources.Translations.General, 0, 0) { IsExclusive = true });

        // Reference Class
        if (LocalAttribute.RemoteAttributeType is RemoteAttributeType.ManyToOne or RemoteAttributeType.OneToMany)
        {
            list.Add(new PropertyDefinition(nameof(ReferenceClass), Resources.Translations.ReferenceClass, Resources.Translations.ReferenceClassDescription, "ClassIcon", Resources.Translations.General, 1, 0));

            // Back Reference
            if (LocalAttribute.RemoteAttributeType is RemoteAttributeType.OneToMany)
            {
                list.Add(new PropertyDefinition(nameof(BackReference), Resources.Translations.BackReference, Resources.Translations.BackReferenceDescription, "AttributeIcon", Resources.Translations.General, 2, 0));
            }
        }

        return list;
    }

    #region Property Changed

    private void RemoteAttribute_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        _localClassManager.SetLocalAttribute(LocalAttribute, RemoteAttribute.ReferencedItem);
    }

    private void ReferenceClass_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        _localClassManager.SetReferenceClass(LocalAttribute, ReferenceClass.ReferencedItem);
    }

    private void BackReference_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        _localClassManager.SetBackReference(LocalAttribute, BackReference.ReferencedItem);
    }

    /// <summary>
    /// Relies on the model raising property names that match this view model's member names.
    /// </summary>
    private void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(RemoteAttribute):
                RaisePropertyChanged(nameof(IsValid));
                RaisePropertyChanged(nameof(RemoteAttribute));
                RaisePropertyChanged(nameof(DisplayName));
                RaisePropertyChanged(nameof(Icon));
                // A new remote attribute can change the relationship type, so the property rows
                // are rebuilt to show or hide the reference and back reference rows.
                RemoteAttribute.ReferencedItem = LocalAttribute.RemoteAttribute;
                BuildProperties();
                break;
            case nameof(Name):
                // Copies the new name so that Name and DisplayName follow the model.
                Name = LocalAttribute.Name;
                RaisePropertyChanged(nameof(DisplayName));
                break;
            case nameof(ReferenceClass):
                ReferenceClass.ReferencedItem = LocalAttribute.ReferenceClass;
                break;
            case nameof(BackReference):
                BackReference.ReferencedItem = LocalAttribute.BackReference;
                break;
        }
    }

    #endregion
}
