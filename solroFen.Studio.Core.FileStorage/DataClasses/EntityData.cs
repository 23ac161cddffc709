/*
 * Abstract base for the stored records: every derived instance gets a fresh GUID string as Id when
 * it is constructed, and may carry a list of custom properties that can be null.
 */
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.FileStorage.DataClasses;

public abstract class EntityData : IEntityData
{
    public EntityData()
    {
        Id = Guid.NewGuid().ToString();
    }

    public string? Id { get; set; }
    public List<CustomPropertyData>? CustomProperties { get; set; }
}
