/*
 * Collects an editor entity's custom properties for its JSON counterpart, in two ways. A custom
 * property whose name matches a public property of the JSON object, ignoring case, is written into
 * that property by reflection. Every other custom property is returned in a name-to-value
 * dictionary. String values aimed at non-string properties are parsed as JSON, and free-form
 * object values that hold JSON text become JObject or JArray. A failure drops only the property
 * concerned and never stops the export; it is logged only in the free-form case.
 */
namespace solroFen.Studio.Web.Export;

using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Json;

internal class CustomPropertyExporter
{
    private readonly ILogger _logger;

    public CustomPropertyExporter(ILogger logger)
    {
        _logger = logger;
    }

    internal Dictionary<string, object?> ExportCustomProperties(EditorEntity extensibleEntity, Json.ExtensibleEntity jsonExtensibleEntity)
    {
        var propertyInfos = jsonExtensibleEntity.GetType().GetProperties();
        var customPropertyResults = new Dictionary<string, object?>();

        foreach (var customProperty in extensibleEntity.CustomProperties)
        {
            // Matching ignores case, so a custom property "title" sets the JSON property "Title".
            var propertyInfo = propertyInfos.FirstOrDefault(pi => pi.Name.Equals(customProperty.Name, StringComparison.OrdinalIgnoreCase));

            if (propertyInfo != null)
            {
                try
                {
                    // A string headed for a non-string property is deserialized as JSON, e.g.
                    // "true" for a bool or "[1,2]" for a list; any other value is assigned as it
                    // is.
                    if (customProperty.Value is string stringValue && propertyInfo.PropertyType != typeof(string))
                    {
                        var deserializedValue = JsonConvert.DeserializeObject(stringValue, propertyInfo.PropertyType);
                        propertyInfo.SetValue(jsonExtensibleEntity, deserializedValue);
                    }
                    else
                    {
                        propertyInfo.SetValue(jsonExtensibleEntity, customProperty.Value);
                    }
                    // A matched property never reaches the returned dictionary, whether the
                    // assignment succeeded or not.
                    continue;
                }
                catch (Exception)
                {
                    // A failed conversion or assignment drops the property without logging.
                    continue;
                }
            }

            // Only properties typed as object or object[] are parsed. Text that parses to a scalar
            // leaves the original string in place, and the parsed token replaces the custom
            // property's Value.
            if ((customProperty.Type == typeof(object[]) || customProperty.Type == typeof(object)) && customProperty.Value is string val)
            {
                try
                {
                    var token = JToken.ReadFrom(new JsonTextReader(new StringReader(val)));
                    if (token is JObject jObject)
                    {
                        customProperty.Value = jObject;
                    }
                    else if (token is JArray jArray)
                    {
                        customProperty.Value = jArray;
                    }
                }
                catch (Exception ex)
                {
                    // Unparseable text is logged with the property and entity names, and the
                    // property is left out of the result.
                    this._logger.Log($"Value of custom property '{customProperty.Name}' of {extensibleEntity.GetType().Name} '{extensibleEntity.Name}' could not be parsed: {ex.Message}");
                    continue;
                }
            }

            // A later custom property with the same name overwrites an earlier one.
            customPropertyResults[customProperty.Name] = customProperty.Value;
        }

        return customPropertyResults;
    }
}
