using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Core.Contract.Services
{
    /// <summary>
    /// Interface that listens to attribute removal from a <see cref="DomainClass"/>.
    /// </summary>
    public interface IAttributeListener
    {
        /// <summary>
        /// Reacts to an attribute removed from a <see cref="DomainClass"/>.
        /// </summary>
        /// <param name="domainAttribute">The removed attribute.</param>
        void OnAttributeRemoved(DomainAttribute domainAttribute);
    }
}
