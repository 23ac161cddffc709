/*
 * Exposes which external attribute kind a domain attribute corresponds to.
 */
using solroFen.Studio.Core.Entities.External;

namespace solroFen.Studio.Core.Entities.Domain
{
    public interface IDomainAttribute
    {
        ExternalAttributeType ExternalAttributeType { get; }
    }
}
