using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Core.Contract.Referencing.Attributes;

/// <summary>
/// The Empty entry of a single-selection page; choosing it clears the reference. Its attribute has
/// no external attribute, so it is always selectable, and it never expands.
/// </summary>
public class EmptyAttributeViewModel : AttributeViewModel
{
    public EmptyAttributeViewModel(DomainAttribute attribute, AttributeType allowedAttributeType)
        : base(attribute, allowedAttributeType, false)
    {
    }

    public override string DisplayName => Name;
}
