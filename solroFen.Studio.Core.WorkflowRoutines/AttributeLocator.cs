/*
 * Maps attributes onto the matching attributes of another domain class by name. It handles either
 * a single attribute or a chain of attributes that follows each attribute's reference class. When
 * no match is found, the input is returned unchanged and a warning is logged, so on non-null input
 * the caller always gets an attribute back.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Core.WorkflowRoutines;

internal class AttributeLocator : IAttributeLocator
{
    private readonly ILogger _logger;

    public AttributeLocator(ILogger logger) { _logger = logger; }

    /// <summary>
    /// Matches on Name only and takes the first hit. A null attribute or null class returns the
    /// input as it is, without logging.
    /// </summary>
    public DomainAttribute LocateEquivalentAttribute(DomainAttribute attribute, DomainClass domainClass)
    {
        if (attribute == null || domainClass == null)
            return attribute;
        var targetAttribute = domainClass.Attributes.FirstOrDefault(a => a.Name == attribute.Name);
        if (targetAttribute == null)
            _logger.Log($"Warning: Could not locate attribute '{attribute}' for class '{domainClass}'.");
        return targetAttribute ?? attribute;
    }

    public ComplexAttribute LocateEquivalentAttribute(ComplexAttribute attribute, DomainClass domainClass)
    {
        if (attribute == null || domainClass == null)
            return attribute;
        // Walks the chain: each name is looked up in the current class, and the next class is the
        // found attribute's ReferenceClass. A hit whose OwningClass is a different class is not
        // collected, but the walk still continues, so the count check below rejects it.
        var domainClassIterator = domainClass;
        var attributes = new List<DomainAttribute>();
        foreach (var domainAttribute in attribute.Attributes)
        {
            var targetAttribute =
                domainClassIterator.Attributes.FirstOrDefault(a => a.Name == domainAttribute.Name);
            if (targetAttribute == null) break;
            if (targetAttribute.OwningClass == domainClassIterator)
                attributes.Add(targetAttribute);

            domainClassIterator = targetAttribute.ReferenceClass;
            if (domainClassIterator == null) break;
        }

        // Any break or skipped step leaves fewer entries than the source chain. For example, a
        // two-step path whose first attribute has no ReferenceClass collects one entry and falls
        // back. An empty chain gives 0 == 0 and yields a new empty ComplexAttribute.
        if (attributes.Count != attribute.Attributes.Length)
        {
            _logger.Log($"Warning: Could not locate attribute '{attribute}' for class '{domainClass}'.");
            return attribute;
        }

        return new ComplexAttribute { Attributes = attributes.ToArray() };
    }
}
