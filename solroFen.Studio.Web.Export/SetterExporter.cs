/*
 * Converts a setter to a JSON default value with the attribute name and value. When the attribute
 * has a reference class, it is marked as a reference binding to that class. Otherwise it is typed
 * as a plain attribute.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Export;

internal class SetterExporter
{
    internal Json.DefaultValue ExportDefaultValue(Setter setter)
    {
        var jsonDefaultValue = new Json.DefaultValue
        {
            Attribute = setter.Attribute?.Name,
            Value = setter.Value
        };

        // A setter without an attribute goes to the else branch, giving Type "attribute" with a
        // null Attribute name.
        if (setter.Attribute?.ReferenceClass != null)
        {
            jsonDefaultValue.Type = "reference";
            jsonDefaultValue.Binding = setter.Attribute?.ReferenceClass?.Name;
            // ReferenceAttribute is read from the setter itself, not from its attribute.
            jsonDefaultValue.ReferenceAttribute = setter.ReferenceAttribute?.Name;
        }
        else
        {
            // Assume Attribute if not Class.
            jsonDefaultValue.Type = "attribute";
        }

        return jsonDefaultValue;
    }
}
