using solroFen.Studio.Core.Entities.External;

namespace solroFen.Studio.Core.Entities.Domain;

/// <summary>
/// A domain attribute that should be mapped to an external attribute.
/// </summary>
public class DomainAttribute : DomainItem, IDomainAttribute
{
    private ExternalAttribute? _externalAttribute;
    private DomainClass? _referenceClass;
    private DomainAttribute? _backReference;
    
    /// <summary>
    /// Creates a new instance of the DomainAttribute class.
    /// </summary>
    public DomainAttribute(DomainClass owningClass)
    {
        OwningClass = owningClass;
    }

    /// <summary>
    /// The external data source attribute this attribute maps to.
    /// </summary>
    public ExternalAttribute ExternalAttribute
    {
        // Null until first assigned; the members below read it with ?. and fall back to defaults.
        get => _externalAttribute!;
        set
        {
            // Follow-up notifications run only when SetPersistentProperty reports a change.
            if (SetPersistentProperty(ref _externalAttribute, value))
                OnExternalAttributeChanged();
        }
    }

    private void OnExternalAttributeChanged()
    {
        // The name tracks the external attribute; assigning null keeps the previous name.
        if(ExternalAttribute is not null)
            Name = ExternalAttribute.Name;

        // These derived properties have no setter of their own, so their change must be raised
        // here.
        RaisePropertyChanged(nameof(ExternalAttributePrintName));
        RaisePropertyChanged(nameof(ExternalAttributeType));
        RaisePropertyChanged(nameof(Icon));
    }
    
    /// <summary>
    /// The print name of the external attribute.
    /// </summary>
    public string? ExternalAttributePrintName => ExternalAttribute?.PrintName;

    /// <inheritdoc />
    public ExternalAttributeType ExternalAttributeType => ExternalAttribute?.AttributeType ?? ExternalAttributeType.Other;

    /// <inheritdoc />
    public override string Icon => ExternalAttribute?.Icon ?? "AttributeIcon";

    /// <summary>
    /// The class this attribute belongs to.
    /// </summary>
    public DomainClass OwningClass { get; }

    /// <summary>
    /// If the data type is a UUID reference, this should be set to the class that holds the actual objects.
    /// </summary>
    public DomainClass? ReferenceClass
    {
        get => _referenceClass;
        set => SetPersistentProperty(ref _referenceClass, value);
    }

    /// <summary>
    /// References the attribute in the opposite class that references this attribute.
    /// </summary>
    public DomainAttribute? BackReference
    {
        get => _backReference;
        set => SetPersistentProperty(ref _backReference, value);
    }

    public static bool operator ==(DomainAttribute? left, DomainAttribute? right)
    {
        if(left is null && right is null)
            return true;
        if(left is null || right is null)
            return false;
        
        return left.Equals(right);
    }

    public static bool operator !=(DomainAttribute? left, DomainAttribute? right)
        => !(left == right);

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        // Equality goes by names, not identity: same external attribute name within classes of the
        // same external class name. Two attributes lacking both names compare equal. The hash uses
        // the same names, so changing ExternalAttribute changes the hash while stored in a hashed
        // collection.
        if (obj is DomainAttribute other)
            return string.Equals(ExternalAttribute?.Name, other.ExternalAttribute?.Name) &&
                   string.Equals(OwningClass.ExternalClass?.Name, other.OwningClass.ExternalClass?.Name);

        return false;
    }

    /// <inheritdoc />
    public override int GetHashCode() => HashCode.Combine(ExternalAttribute?.Name, OwningClass.ExternalClass?.Name);
}
