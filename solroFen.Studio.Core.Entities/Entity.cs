using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.Entities;

/// <summary>
/// Represents an entity of data that is displayed in tree views. 
/// </summary>
public abstract class Entity : PersistentObject, IEntity
{
    /// <summary>
    /// Each new entity gets a fresh GUID string as its id unless one is assigned later.
    /// </summary>
    private string _id = Guid.NewGuid().ToString();
    private string _name = string.Empty;

    protected Entity()
    {
    }

    /// <summary>
    /// Gets the unique identifier for the element.
    /// </summary>
    public string Id
    {
        get => _id;
        set => SetPersistentProperty(ref _id, value);
    }

    /// <summary>
    /// Gets the name of the element.
    /// </summary>
    public virtual string Name
    {
        get => _name;
        set => SetPersistentProperty(ref _name, value);
    }

    public abstract string Icon { get; }

    /// <summary>
    /// Falls back to Id when Name is null, empty or whitespace, so tree views always show some
    /// text.
    /// </summary>
    public override string ToString()
    {
        if (!string.IsNullOrWhiteSpace(Name)) return Name;
        return Id;
    }
}
