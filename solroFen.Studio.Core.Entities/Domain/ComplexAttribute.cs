/*
 * Represents a chain of domain attributes, one per relation step, and takes its external type,
 * icon and reference class from the last element in the chain. Equality compares two chains
 * position by position. Each position uses the DomainAttribute operator, which matches by names,
 * so separate instances with the same names count as equal.
 */
using solroFen.Studio.Core.Entities.External;

namespace solroFen.Studio.Core.Entities.Domain;

/// <summary>
/// A complex attribute defines a path through relations (i.e. the referenced attribute of the first attribute is referenced by the second).
/// </summary>
public class ComplexAttribute : DomainItem, ICloneable, IDomainAttribute
{
    /// <summary>
    /// An array of all attributes in this complex attribute.
    /// </summary>
    public DomainAttribute[] Attributes { get; set; } = [];

    /// <inheritdoc />
    public ExternalAttributeType ExternalAttributeType
            => Attributes.LastOrDefault()?.ExternalAttributeType ?? ExternalAttributeType.Other;

    /// <inheritdoc />
    public override string Icon => Attributes.LastOrDefault()?.Icon ?? "AttributeIcon";

    /// <inheritdoc />
    public DomainClass? ReferenceClass => Attributes.LastOrDefault()?.ReferenceClass;

    /// <inheritdoc />
    public object Clone()
        => new ComplexAttribute
        {
            Attributes = Attributes.ToArray()
        };

    /// <inheritdoc />
    public override string ToString()
    {
        if (Attributes.Length == 0)
            return "No Attribute Selected";

        // For attributes named Order, Customer and Name, this yields "Order.Customer.Name".
        return string.Join(".", Attributes.Select(a => a.Name));
    }

    public static bool operator ==(ComplexAttribute? left, ComplexAttribute? right)
    {
        if (left is null && right is null)
            return true;
        if (left is null || right is null)
            return false;

        return left.Equals(right);
    }

    public static bool operator !=(ComplexAttribute? left, ComplexAttribute? right)
        => !(left == right);

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if(obj is not ComplexAttribute other)
            return false;

        // Chains of different lengths never match; this check also keeps the loop's index into
        // other.Attributes in range.
        if (Attributes.Length != other.Attributes.Length)
            return false;

        for (int i = 0; i < Attributes.Length; i++)
        {
            // Uses DomainAttribute's overloaded != operator, which compares names rather than
            // references.
            if(Attributes[i] != other.Attributes[i])
                return false;
        }

        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        var hash = new HashCode();
        
        // Element hashes are added in order, which fits the positional comparison in Equals.
        Attributes.ToList().ForEach(attr => hash.Add(attr.GetHashCode()));

        return hash.ToHashCode();
    }
}
