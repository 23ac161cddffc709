using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Core.Contract.Services
{
    /// <summary>
    /// Interface that listens to changes in classes on <see cref="DomainModel"/> instances.
    /// </summary>
    public interface IClassListener
    {
        /// <summary>
        /// Reacts to a class being removed from a <see cref="DomainModel"/>.
        /// </summary>
        /// <param name="domainClass">The removed class.</param>
        void OnClassRemoved(DomainClass domainClass);
    }
}
