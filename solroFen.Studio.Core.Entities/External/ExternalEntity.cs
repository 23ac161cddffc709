namespace solroFen.Studio.Core.Entities.External;

/// <summary>
/// An entity (a data record) read from the external data source.
/// </summary>
public class ExternalEntity : Entity
{
    public override string Icon => "EntityAttributeIcon";

    /// <summary>
    /// Raw attribute values keyed by attribute name.
    /// </summary>
    public Dictionary<string, object> Attributes { get; } = [];
}
