using System.Collections.Specialized;
using System.ComponentModel;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DomainExplorer.Properties;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using static System.Array;

namespace solroFen.Studio.Core.DomainExplorer;

/// <summary>
/// Row of one domain class. Its children are the rows of the class's attributes: adds and removes
/// in DomainClass.Attributes flow into Items, and reorders in Items flow back into Attributes, as
/// the explorer does for the classes.
/// </summary>
public class DomainClassViewModel : DomainItemViewModel
{
  private readonly DomainExplorerViewModel _explorer;
  private readonly IDomainManager _domainManager;
  private readonly IApplicationKernel _kernel;

  public DomainClassViewModel(
    DomainClass domainClass,
    DomainExplorerViewModel explorer,
    IExternalClassManager externalClassManager,
    IDomainManager domainManager,
    IApplicationKernel kernel)
    : base(domainClass)
  {
    DomainClass = domainClass;
    _explorer = explorer;
    _domainManager = domainManager;
    _kernel = kernel;
    Name = domainClass.Name;

    // The picker offers the classes the external class manager holds at the moment it opens.
    var selector = new EntitySelector<ExternalClass>(externalClassManager.GetExternalClasses);
    ExternalClass = new Reference<ExternalClass>(selector.SelectEntity, domainClass.ExternalClass, "ClassIcon");
    PropertyChangedEventManager.AddHandler(ExternalClass, ExternalClass_ReferencedItemChanged,
      nameof(Reference<ExternalClass>.ReferencedItem));

    BuildAttributes();

    CollectionChangedEventManager.AddHandler(DomainClass.Attributes, Attributes_CollectionChanged);
    CollectionChangedEventManager.AddHandler(Items, ItemsChanged);
  }

  public DomainClass DomainClass { get; }

  public Reference<ExternalClass> ExternalClass { get; }

  /// <summary>
  /// A class is valid only while it is linked to an external class.
  /// </summary>
  public override bool IsValid => DomainClass.ExternalClass != null;

  public override string DisplayName => $"{Name} ({DomainClass.ExternalClassPrintName})";

  public override string TypeName => Translations.Class;

  public override string Icon => "ClassIcon";

  public override bool SupportsCustomProperties => true;

  /// <summary>
  /// A class matches by its name, its external class or one of its attributes.
  /// </summary>
  public override bool MatchesFilter(string filter) =>
    Name.Contains(filter, StringComparison.OrdinalIgnoreCase) ||
    DomainClass.ExternalClassPrintName?.Contains(filter, StringComparison.OrdinalIgnoreCase) == true ||
    Items.OfType<DomainAttributeViewModel>().Any(a => a.MatchesFilter(filter));

  protected override List<PropertyDefinition> BuildPropertiesInternal()
  {
    var properties = base.BuildPropertiesInternal();

    properties.Add(new PropertyDefinition(nameof(ExternalClass), Translations.ExternalClass,
      Translations.ExternalClassDescription, "ClassIcon", Translations.General)
    {
      IsExclusive = true,
    });

    // The attributes are shown as a list of their names, which cannot be edited there.
    properties.Add(new ListPropertyDefinition(nameof(Items), Translations.Attributes, Translations.AttributesDescription)
    {
      Items =
      [
        new PropertyDefinition(nameof(Name), Translations.AttributeName, Translations.AttributeNameDescription)
        {
          IsReadOnly = true,
          ShowLabel = false,
        },
      ],
    });

    return properties;
  }

  protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    base.Model_PropertyChanged(sender, e);

    if (e.PropertyName == nameof(DomainClass.ExternalClass))
    {
      // The picker follows the model; setting the same value again does not call the manager.
      ExternalClass.ReferencedItem = DomainClass.ExternalClass;
      RaisePropertyChanged(nameof(IsValid));
      RaisePropertyChanged(nameof(DisplayName));
    }
  }

  private void ExternalClass_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
  {
    // Only a newly picked class is applied; the Empty choice keeps the class bound as it is.
    if (ExternalClass.ReferencedItem is { } externalClass && externalClass != DomainClass.ExternalClass)
    {
      _domainManager.UpdateClass(DomainClass, externalClass);
    }
  }

  private void BuildAttributes()
  {
    Items.Clear();

    foreach (DomainAttribute attribute in DomainClass.Attributes.ToArray())
    {
      BuildAttribute(attribute);
    }
  }

  private void BuildAttribute(DomainAttribute attribute)
  {
    var viewModel = _kernel.Resolve<DomainAttributeViewModel>(DomainClass, attribute);
    Items.Add(viewModel);
  }

  /// <summary>
  /// Moves are ignored because reorders start in Items and ItemsChanged has already applied them.
  /// New attributes are appended at the end, whatever their index.
  /// </summary>
  private void Attributes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
  {
    if (e.Action == NotifyCollectionChangedAction.Move)
    {
      return;
    }

    if (e.Action == NotifyCollectionChangedAction.Reset)
    {
      BuildAttributes();
      _explorer.UpdateSelection();
      return;
    }

    foreach (DomainAttribute oldAttribute in e.OldItems?.OfType<DomainAttribute>() ?? Empty<DomainAttribute>())
    {
      DomainAttributeViewModel viewModel =
        Items.OfType<DomainAttributeViewModel>().FirstOrDefault(a => ReferenceEquals(a.DomainAttribute, oldAttribute));

      if (viewModel is not null)
      {
        Items.Remove(viewModel);

        if (viewModel.IsSelected)
        {
          _explorer.UpdateSelection();
        }
      }
    }

    foreach (DomainAttribute newAttribute in e.NewItems?.OfType<DomainAttribute>() ?? Empty<DomainAttribute>())
    {
      BuildAttribute(newAttribute);
    }
  }

  private void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
  {
    // Items holds one row per attribute, in the order of Attributes, so a drag-and-drop move is
    // applied to Attributes at the same indices.
    if (e.Action == NotifyCollectionChangedAction.Move && e.NewStartingIndex != e.OldStartingIndex)
    {
      DomainClass.Attributes.Move(e.OldStartingIndex, e.NewStartingIndex);
    }
  }
}
