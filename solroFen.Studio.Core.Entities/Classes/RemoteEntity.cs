using System.Collections.Generic;

namespace solroFen.Studio.Core.Entities.Classes;

/// <summary>
/// Entity information received via the DataHub.
/// </summary>
public class RemoteEntity : Entity
{
    public override string Icon => "EntityAttributeIcon";
    /// <summary>
    /// Raw attribute values keyed by attribute name.
    /// </summary>
    public Dictionary<string, object> Attributes { get; } = [];
}
