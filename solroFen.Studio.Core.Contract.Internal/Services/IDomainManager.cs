/*
 * Declares operations that create domain classes and attributes from external ones, update a class
 * or set an attribute from external data, link an attribute to a reference class or back
 * reference, and remove classes or attributes asynchronously with a bool result.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface IDomainManager
    {
        DomainClass CreateClass(ExternalClass externalClass);

        DomainAttribute[] CreateAttributes(ExternalAttribute[] attributes, DomainClass domainClass);

        void UpdateClass(DomainClass domainClass, ExternalClass externalClass);

        void SetAttribute(DomainAttribute domainAttribute, ExternalAttribute externalAttribute);

        void SetReferenceClass(DomainAttribute domainAttribute, DomainClass referenceClass);

        void SetBackReference(DomainAttribute domainAttribute, DomainAttribute backReference);

        Task<bool> RemoveClassAsync(DomainClass domainClass);

        Task<bool> RemoveAttributeAsync(DomainAttribute attribute, DomainClass domainClass);
    }
}
