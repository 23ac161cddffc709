/*
 * Abstract base for domain items, adding nothing beyond ExtensibleEntity itself.
 */
using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.Entities.Domain;
public abstract class DomainItem : ExtensibleEntity
{
}
