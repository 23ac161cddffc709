using System.Reflection;

namespace solroFen.Studio.Core.Contract.Extensions;

public static class TypeExtensions
{
    /// <summary>
    /// Looks for the field on the type and then on its base classes (private fields of a base
    /// class are not found through the derived type); null when none declares it.
    /// </summary>
    public static FieldInfo? GetFieldIncludingBaseClasses(this Type type, string name, BindingFlags bindingFlags)
    {
        for (var current = type; current is not null; current = current.BaseType)
        {
            var field = current.GetField(name, bindingFlags);
            if (field is not null)
                return field;
        }

        return null;
    }

    /// <summary>
    /// True when the type, one of its base classes or one of its interfaces is made from the given
    /// generic type definition (e.g. EnumViewModel&lt;Color&gt; for EnumViewModel&lt;&gt;).
    /// </summary>
    public static bool IsAssignableToGenericType(this Type type, Type genericType)
    {
        if (type.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == genericType))
            return true;

        for (var current = type; current is not null; current = current.BaseType)
        {
            if (current.IsGenericType && current.GetGenericTypeDefinition() == genericType)
                return true;
        }

        return false;
    }
}
