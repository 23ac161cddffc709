using System;

namespace solroFen.Studio.Core.Contract.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// Gets the attribute of.
    /// </summary>
    /// <param name="enumValue">The enum value.</param>
    public static T GetAttributeOfType<T>(this Enum enumValue) where T : Attribute
    {
        // The value must be a named member. Combined flags or undefined numbers leave GetMember
        // empty, and indexing [0] then throws.
        var attributes = enumValue.GetType().GetMember(enumValue.ToString())[0].GetCustomAttributes(typeof(T), false);
        if (attributes.Length == 0)
            return null;

        return (T)attributes[0];
    }
}
