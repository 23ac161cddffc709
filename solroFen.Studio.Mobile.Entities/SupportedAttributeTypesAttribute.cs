using System;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Specifies the attribute types supported by an action
/// </summary>
[AttributeUsage(System.AttributeTargets.All)]
public class SupportedAttributeTypesAttribute : Attribute
{
    public SupportedAttributeTypesAttribute(Core.Entities.External.ExternalAttributeType[] types)
    {
        // The array reference is stored as given, not copied.
        Types = types;
    }

    public Core.Entities.External.ExternalAttributeType[] Types { get; }
}
