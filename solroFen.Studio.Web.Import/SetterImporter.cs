/*
 * Builds a Setter for a route from a JSON default value. It looks up the attribute by name on the
 * class named sourceClassBinding and, for a reference attribute, the matching attribute on the
 * referenced class. A failed lookup does not throw; the setter comes back with whatever was
 * resolved so far.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using DefaultValue = solroFen.Studio.Web.Json.DefaultValue;

namespace solroFen.Studio.Web.Import
{
    internal class SetterImporter
    {
        internal Setter ImportSetter(DefaultValue jsonDefaultValue, Route route, string sourceClassBinding)
        {
            // A null JSON value becomes an empty string.
            Setter setter = new (route)
            {
                Value = jsonDefaultValue.Value ?? ""
            };

            var @class = route.Solution.Classes.FirstOrDefault(c => c.Name == sourceClassBinding);
            if (@class is null)
            {
                return setter;
            }

            // Stays null when no attribute has the given name.
            setter.Attribute = @class.Attributes.FirstOrDefault(a => a.Name == jsonDefaultValue.Attribute);

            // Attempt to set the reference attribute.
            var referenceClass = setter.Attribute?.ReferenceClass;
            if (referenceClass is null || jsonDefaultValue.ReferenceAttribute is null)
            {
                return setter;
            }

            setter.ReferenceAttribute = referenceClass.Attributes
                .FirstOrDefault(a => a.Name == jsonDefaultValue.ReferenceAttribute);

            return setter;
        }
    }
}
