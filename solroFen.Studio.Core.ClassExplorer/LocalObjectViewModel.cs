/*
 * Forms the base for explorer tree nodes that wrap a local object and can be shown in an
 * inspector. Derived classes supply the display name, type name and icon, and extend the property
 * definitions that BuildProperties publishes. Custom properties come straight from the wrapped
 * object.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.ClassExplorer.Resources;
using System.Collections.ObjectModel;

namespace solroFen.Studio.Core.ClassExplorer;

public abstract class LocalObjectViewModel : HierarchyObject<LocalObjectViewModel>, IInspectableCustomProperties
{
    private PropertyDefinition[] _properties = [];

    public LocalObjectViewModel(LocalObject localObject)
    {
        LocalObject = localObject;
    }

    public Entity Entity => LocalObject;

    public LocalObject LocalObject { get; }

    public abstract string DisplayName { get; }

    public abstract string TypeName { get; }

    public abstract string Icon { get; }

    public PropertyDefinition[] Properties
    {
        get => _properties;
        // Raises change notification only when a different array is assigned, so inspectors bound
        // to Properties refresh.
        private set => SetProperty(ref _properties, value);
    }

    public virtual bool CanBeTranslated => false;

    public virtual bool CanBeInspected => true;

    public virtual bool SupportsCustomProperties => false;

    public ObservableCollection<CustomProperty> CustomProperties => LocalObject.CustomProperties;

    /// <summary>
    /// Derived classes call this again whenever their definitions depend on changed model state.
    /// </summary>
    public void BuildProperties()
    {
        Properties = BuildPropertiesInternal().ToArray();
    }

    protected virtual List<PropertyDefinition> BuildPropertiesInternal()
    {
        // Base returns an empty list; overrides call it first and append their own entries.
        return [];
    }

    string IInspectable.Name => Name;
}
