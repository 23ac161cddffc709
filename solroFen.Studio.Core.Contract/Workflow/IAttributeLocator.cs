using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Core.Contract.Workflow
{
    /// <summary>
    /// Interface that allows to locate an attribute on a different class.
    /// </summary>
    public interface IAttributeLocator
    {
        /// <summary>
        /// Locates an attribute on a different class. All attributes in the path must have the same name for their
        /// relationship to be matched.
        /// </summary>
        /// <param name="attribute">The attribute to search an equivalent for.</param>
        /// <param name="domainClass">The class to locate the equivalent attribute.</param>
        /// <returns>The equivalent attribute found in the specified class.</returns>
        ComplexAttribute LocateEquivalentAttribute(ComplexAttribute attribute, DomainClass domainClass);

        /// <summary>
        /// Locates an attribute on a different class.
        /// </summary>
        /// <param name="attribute">The attribute to search an equivalent for.</param>
        /// <param name="domainClass">The class to locate the equivalent attribute.</param>
        /// <returns>The equivalent attribute found in the specified class.</returns>
        DomainAttribute LocateEquivalentAttribute(DomainAttribute attribute, DomainClass domainClass);
    }
}
