/*
 * Gives each entity a string identifier and a name.
 */
namespace solroFen.Studio.Core.Entities
{
    public interface IEntity
    {
        string Id { get; }
        string Name { get; }
    }
}
