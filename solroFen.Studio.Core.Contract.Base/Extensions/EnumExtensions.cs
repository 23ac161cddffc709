using System;
using System.Reflection;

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

    /// <summary>
    /// The first name the enum declares for the value. Where an enum gives one value several names
    /// (the later ones aliases of the first), ToString returns any one of them.
    /// </summary>
    public static string GetDeclaredName(this Enum enumValue)
    {
        return enumValue.GetType().GetFields(BindingFlags.Public | BindingFlags.Static).First(f => enumValue.Equals(f.GetValue(null))).Name;
    }
}
