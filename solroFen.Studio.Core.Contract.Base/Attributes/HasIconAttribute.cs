namespace solroFen.Studio.Core.Contract.Attributes;

/// <summary>
/// Names the icon resource shown for an enum value.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
public class HasIconAttribute(string icon) : Attribute
{
    public string Icon { get; } = icon;
}
