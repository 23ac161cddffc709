/*
 * Shared base of the local class, attribute and user role entities.
 */
namespace solroFen.Studio.Core.Entities.Classes;

public abstract class LocalObject : ExtensibleEntity
{
}
