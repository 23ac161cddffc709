/*
 * Base for every node in the domain tree. It wraps a DomainItem and exposes that item to the
 * inspector as its entity and its custom properties. It also keeps the node's Name in step with
 * the model. Subclasses supply the display text, type name and icon, plus the property definitions
 * that BuildProperties publishes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Core.DomainExplorer;

public abstract class DomainItemViewModel : HierarchyObject<DomainItemViewModel>, IInspectableCustomProperties
{
  private PropertyDefinition[] _properties = [];

  public DomainItemViewModel(DomainItem domainItem)
  {
    DomainItem = domainItem;
    // The empty property name subscribes to every property of the model, and the weak event
    // manager does not keep this node alive through the model's event.
    PropertyChangedEventManager.AddHandler(DomainItem, Model_PropertyChanged, string.Empty);
  }

  public Entity Entity => DomainItem;

  public DomainItem DomainItem { get; }

  public PropertyDefinition[] Properties
  {
    get => _properties;
    private set => SetProperty(ref _properties, value);
  }

  public abstract string DisplayName { get; }

  public abstract string TypeName { get; }

  public abstract string Icon { get; }

  public virtual bool CanBeTranslated => false;

  public virtual bool CanBeInspected => true;

  public virtual bool SupportsCustomProperties => false;

  public ObservableCollection<CustomProperty> CustomProperties => DomainItem.CustomProperties;

  public void BuildProperties()
  {
    // Properties stays an empty array until this is called.
    Properties = BuildPropertiesInternal().ToArray();
  }

  protected virtual List<PropertyDefinition> BuildPropertiesInternal()
  {
    return [];
  }

  protected virtual void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    // Only Name is copied from the model. DisplayName is raised as well, because subclasses may
    // derive it from Name.
    if (e.PropertyName == "Name")
    {
      Name = DomainItem.Name;
      RaisePropertyChanged(nameof(DisplayName));
    }
  }

  string IInspectable.Name => Name;
}
