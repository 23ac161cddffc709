/*
 * Models an ordered chain of local attributes whose type and icon come from the last element,
 * falling back to Other and the default attribute icon when the chain is empty.
 */
namespace solroFen.Studio.Core.Entities.Classes;

public class ComplexLocalAttribute : LocalObject, ICloneable, IAttribute
{
    public LocalAttribute[] Attributes { get; set; } = [];
    public RemoteAttributeType RemoteAttributeType => Attributes.LastOrDefault()?.RemoteAttributeType ?? RemoteAttributeType.Other;

    public override string Icon => Attributes.LastOrDefault()?.Icon ?? "AttributeIcon";

    public object Clone()
    {
        // New array, but the same attribute objects.
        return new ComplexLocalAttribute
        {
            Attributes = Attributes.ToArray()
        };
    }

    public override string ToString()
    {
        if (Attributes.Length == 0)
        {
            return "No Attribute Selected";
        }
        // For example, names Order and Customer give Order.Customer.
        return string.Join(".", Attributes.Select(a => a.Name));
    }
}
