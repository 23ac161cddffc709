/*
 * Holds the entities a rule may consult; the constructor copies the sequence into its own list.
 */
namespace solroFen.Studio.Core.Entities.Issues;

public class ValidationContext
{
    public static ValidationContext Empty { get; } = new(Enumerable.Empty<Entity>());

    public List<Entity> Entities { get; }

    public ValidationContext(IEnumerable<Entity> entities) =>
        Entities = new List<Entity>(entities);
}
