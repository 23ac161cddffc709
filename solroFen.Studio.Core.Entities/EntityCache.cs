/*
 * Copies the given entities into a list at construction; Empty is one shared instance holding
 * none.
 */
namespace solroFen.Studio.Core.Entities;

public class EntityCache
{
    public static EntityCache Empty { get; } = new(Array.Empty<Entity>());
    public List<Entity> Entities { get; }

    public EntityCache(IEnumerable<Entity> entities)
    {
        Entities = entities.ToList();
    }
}
