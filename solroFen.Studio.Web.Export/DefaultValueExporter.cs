/*
 * Maps a default value to JSON. When its attribute points to a class, the type is "reference" and
 * the class and reference attribute names are added; otherwise the type is "attribute". A missing
 * attribute gives null names with type "attribute".
 */
namespace solroFen.Studio.Web.Export;

using solroFen.Studio.Web.Json;

internal class DefaultValueExporter
{
    internal DefaultValue ExportDefaultValue(Entities.DefaultValue defaultValue)
    {
        var defaultValueOut = new DefaultValue
        {
            Attribute = defaultValue.Attribute?.Name,
            Value = defaultValue.Value,
        };

        if (defaultValue.Attribute?.ReferenceClass != null)
        {
            defaultValueOut.Type = "reference";
            defaultValueOut.Binding = defaultValue.Attribute?.ReferenceClass?.Name;
            defaultValueOut.ReferenceAttribute = defaultValue.ReferenceAttribute?.Name;
        }
        else
        {
            defaultValueOut.Type = "attribute";
        }

        return defaultValueOut;
    }
}
