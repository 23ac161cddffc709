/*
 * Keeps the row's three pickers (data-source attribute, reference class, back reference) in step
 * with the attribute in both directions. A picker change is passed to the domain manager only when
 * it differs from the model's current value. When the model then raises its change,
 * Model_PropertyChanged writes the value back into the picker. The comparison makes that echo a
 * no-op, so the manager is not called twice. The owning class is watched as well, because the
 * row's validity depends on it being linked.
 */
using System.ComponentModel;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.DomainExplorer.Properties;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;

namespace solroFen.Studio.Core.DomainExplorer;

/// <summary>
/// Row of one attribute of a domain class. The pickers hand the user's choice to the domain
/// manager; the model then raises its own change, which is mirrored back into the pickers.
/// </summary>
public class DomainAttributeViewModel : DomainItemViewModel
{
  private readonly Workspace _workspace;
  private readonly IDomainManager _domainManager;

  public DomainAttributeViewModel(
    DomainClass domainClass,
    DomainAttribute domainAttribute,
    Workspace workspace,
    IDomainManager domainManager)
    : base(domainAttribute)
  {
    DomainClass = domainClass;
    DomainAttribute = domainAttribute;
    _workspace = workspace;
    _domainManager = domainManager;
    Name = domainAttribute.Name;

    // Candidates come from GetExternalAttributes, which reads the owning class's link whenever it
    // is called, so the list is empty while the class is unlinked.
    var externalAttributeSelector = new EntitySelector<ExternalAttribute>(GetExternalAttributes);
    ExternalAttribute = new Reference<ExternalAttribute>(externalAttributeSelector.SelectEntity,
      DomainAttribute.ExternalAttribute, "AttributeIcon");
    // A weak subscription, filtered to ReferencedItem, so the picker's other changes do not reach
    // the handler and the picker does not keep this row alive.
    PropertyChangedEventManager.AddHandler(ExternalAttribute, ExternalAttribute_ReferencedItemChanged,
      nameof(Reference<ExternalAttribute>.ReferencedItem));

    // Any class of the active solution can be picked, including the owning class itself.
    var referenceClassSelector = new EntitySelector<DomainClass>(GetReferenceClasses);
    ReferenceClass = new Reference<DomainClass>(referenceClassSelector.SelectEntity, DomainAttribute.ReferenceClass,
      "ClassIcon");
    PropertyChangedEventManager.AddHandler(ReferenceClass, ReferenceClass_ReferencedItemChanged,
      nameof(Reference<DomainClass>.ReferencedItem));

    // Candidates depend on the current reference class, so changing the reference class changes
    // what this picker offers.
    var backReferenceSelector = new AttributeSelector(GetBackReferences);
    BackReference = new Reference<DomainAttribute>(backReferenceSelector.SelectDomainAttribute,
      DomainAttribute.BackReference, "AttributeIcon");
    PropertyChangedEventManager.AddHandler(BackReference, BackReference_ReferencedItemChanged,
      nameof(Reference<DomainAttribute>.ReferencedItem));

    // Validity also depends on the owning class being linked.
    PropertyChangedEventManager.AddHandler(DomainClass, DomainClass_PropertyChanged, nameof(DomainClass.ExternalClass));
  }

  public DomainClass DomainClass { get; }

  public DomainAttribute DomainAttribute { get; }

  public Reference<ExternalAttribute> ExternalAttribute { get; }

  public Reference<DomainClass> ReferenceClass { get; }

  public Reference<DomainAttribute> BackReference { get; }

  /// <summary>
  /// Both the owning class and the attribute must be linked to the data source.
  /// </summary>
  public override bool IsValid => DomainClass.ExternalClass != null && DomainAttribute.ExternalAttribute != null;

  /// <summary>
  /// A null print name interpolates as empty: Name "Total" with no linked attribute shows "Total
  /// ()".
  /// </summary>
  public override string DisplayName => $"{Name} ({DomainAttribute.ExternalAttributePrintName})";

  public override string TypeName => Translations.Attribute;

  public override string Icon => DomainAttribute.Icon;

  public override bool SupportsCustomProperties => true;

  /// <summary>
  /// Matching ignores case; the == true turns a null print name into no match instead of an error,
  /// so "tot" matches a row named "Total" even while it is unlinked.
  /// </summary>
  public override bool MatchesFilter(string filter) =>
    Name.Contains(filter, StringComparison.OrdinalIgnoreCase) ||
    DomainAttribute.ExternalAttributePrintName?.Contains(filter, StringComparison.OrdinalIgnoreCase) == true;

  private IEnumerable<ExternalAttribute> GetExternalAttributes() =>
    DomainClass.ExternalClass?.Attributes ?? Enumerable.Empty<ExternalAttribute>();

  private IEnumerable<DomainClass> GetReferenceClasses() =>
    _workspace.ActiveSolution?.Classes ?? Enumerable.Empty<DomainClass>();

  /// <summary>
  /// Only the single references of the reference class that point back at the owning class
  /// qualify; without a reference class the list is empty.
  /// </summary>
  private IEnumerable<DomainAttribute> GetBackReferences() =>
    DomainAttribute.ReferenceClass?.Attributes.Where(a =>
      a.ReferenceClass == DomainAttribute.OwningClass && a.ExternalAttributeType == ExternalAttributeType.Entity) ?? [];

  /// <summary>
  /// Plain attributes get only the data-source row at order 0. Entity attributes add the reference
  /// class at 1, and entity lists add the back reference at 2 as well.
  /// </summary>
  protected override List<PropertyDefinition> BuildPropertiesInternal()
  {
    var properties = base.BuildPropertiesInternal();

    properties.Add(new PropertyDefinition(nameof(ExternalAttribute), Translations.ExternalAttribute,
      Translations.ExternalAttributeDescription, "AttributeIcon", Translations.General, 0)
    {
      IsExclusive = true,
    });

    // References and reference lists point at a class; a list also has its back reference there.
    if (DomainAttribute.ExternalAttributeType is ExternalAttributeType.Entity or ExternalAttributeType.EntityList)
    {
      properties.Add(new PropertyDefinition(nameof(ReferenceClass), Translations.ReferenceClass,
        Translations.ReferenceClassDescription, "ClassIcon", Translations.General, 1));

      if (DomainAttribute.ExternalAttributeType is ExternalAttributeType.EntityList)
      {
        properties.Add(new PropertyDefinition(nameof(BackReference), Translations.BackReference,
          Translations.BackReferenceDescription, "AttributeIcon", Translations.General, 2));
      }
    }

    return properties;
  }

  protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    // The base handling runs first, so its updates are done before the pickers are synchronized.
    base.Model_PropertyChanged(sender, e);

    switch (e.PropertyName)
    {
      case nameof(DomainAttribute.ExternalAttribute):
        // The picker is set before IsValid and the other properties are raised. Its handler then
        // finds picker and model equal and does not call the manager.
        ExternalAttribute.ReferencedItem = DomainAttribute.ExternalAttribute;
        RaisePropertyChanged(nameof(IsValid));
        RaisePropertyChanged(nameof(DisplayName));
        RaisePropertyChanged(nameof(Icon));
        // The attribute type decides which rows exist.
        BuildProperties();
        break;
      case nameof(DomainAttribute.ReferenceClass):
        // Mirrors a reference class set elsewhere, including null; the picker handler sees equal
        // values and stops there.
        ReferenceClass.ReferencedItem = DomainAttribute.ReferenceClass;
        break;
      case nameof(DomainAttribute.BackReference):
        BackReference.ReferencedItem = DomainAttribute.BackReference;
        break;
    }
  }

  /// <summary>
  /// Only IsValid is raised, because the class's link affects nothing else on this row.
  /// </summary>
  private void DomainClass_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    RaisePropertyChanged(nameof(IsValid));
  }

  private void ExternalAttribute_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
  {
    // Only a newly picked attribute is applied; the Empty choice keeps the attribute bound.
    if (ExternalAttribute.ReferencedItem is { } externalAttribute && externalAttribute != DomainAttribute.ExternalAttribute)
    {
      _domainManager.SetAttribute(DomainAttribute, externalAttribute);
    }
  }

  /// <summary>
  /// Unlike the data-source picker, a null choice is forwarded as well, so picking Empty clears the
  /// reference class.
  /// </summary>
  private void ReferenceClass_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
  {
    if (ReferenceClass.ReferencedItem != DomainAttribute.ReferenceClass)
    {
      _domainManager.SetReferenceClass(DomainAttribute, ReferenceClass.ReferencedItem);
    }
  }

  /// <summary>
  /// Compared by reference, and a null choice is forwarded, so picking Empty clears the back
  /// reference.
  /// </summary>
  private void BackReference_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
  {
    if (!ReferenceEquals(BackReference.ReferencedItem, DomainAttribute.BackReference))
    {
      _domainManager.SetBackReference(DomainAttribute, BackReference.ReferencedItem);
    }
  }
}
