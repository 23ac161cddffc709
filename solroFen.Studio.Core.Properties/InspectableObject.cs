using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Properties;

/// <summary>
/// Base of an element the property explorer shows for an entity: its name, and the properties
/// that <see cref="BuildPropertiesInternal"/> lists.
/// </summary>
public abstract class InspectableObject(Entity entity) : ObservableObject, IInspectable
{
    private PropertyDefinition[] _properties = [];

    public virtual Entity Entity => entity;

    public string Name => Entity.Name;

    public abstract string TypeName { get; }

    public abstract string Icon { get; }

    public PropertyDefinition[] Properties
    {
        get => _properties;
        private set => SetProperty(ref _properties, value);
    }

    /// <summary>
    /// Replaces the whole array, so bindings to Properties receive a new value.
    /// </summary>
    public void BuildProperties()
    {
        Properties = [.. BuildPropertiesInternal()];
    }

    /// <summary>
    /// Returns an empty list. Overrides call base and append to it.
    /// </summary>
    protected virtual List<PropertyDefinition> BuildPropertiesInternal() => [];
}
