/*
 * Copies an entity's custom properties onto its JSON counterpart, either into a matching public
 * property or into the JSON CustomProperties dictionary. Matching is by property name, ignoring
 * case, on the JSON object's runtime type. A string value meant for a non-string property is first
 * deserialized as JSON into that type. Unmatched values declared as object or object[] are parsed
 * as JSON so they are stored as structures rather than text. The exporter keeps only a logger, so
 * one instance can serve many entities.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Mobile.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace solroFen.Studio.Mobile.Export;

internal class CustomPropertyExporter
{
    private readonly ILogger _logger;

    public CustomPropertyExporter(ILogger logger)
    {
        _logger = logger;
    }

    internal void ExportCustomProperties(Core.Entities.ExtensibleEntity extensibleEntity, Json.ExtensibleEntity jsonExtensibleEntity)
    {
        // With no custom properties the JSON dictionary is left as it was, which may be null.
        if (!extensibleEntity.CustomProperties.Any())
        {
            return;
        }

        jsonExtensibleEntity.CustomProperties ??= new Dictionary<string, object>();
        // Uses the runtime type, so properties declared on derived JSON classes such as
        // MobileClass or Workflow can be targets.
        var properties = jsonExtensibleEntity
            .GetType()
            .GetProperties();

        var temporaryDictionary = new Dictionary<string, object>();
        foreach (var customProperty in extensibleEntity.CustomProperties)
        {
            var property = properties
                .FirstOrDefault(pi => pi.Name.Equals(customProperty.Name, StringComparison.OrdinalIgnoreCase));

            if (property is not null)
            {
                try
                {
                    // Example: the value "42" for an int property is deserialized to 42, while a
                    // string property receives the text unchanged.
                    if (customProperty.Value is string stringValue && property.PropertyType != typeof(string))
                    {
                        var deserializedValue = JsonConvert.DeserializeObject(stringValue, property.PropertyType);
                        property.SetValue(jsonExtensibleEntity, deserializedValue);
                    }
                    else
                    {
                        property.SetValue(jsonExtensibleEntity, customProperty.Value);
                    }
                }
                catch (Exception)
                {
                    // this is empty on purpose
                }
            }
            else
            {
                // Only object and object[] declarations are parsed. A JSON scalar such as 5 leaves
                // the original string in place, and a parsed object or array replaces Value on the
                // source custom property itself.
                if (customProperty.Type == typeof(object[]) || customProperty.Type == typeof(object))
                {
                    // check if the value is an array or an object
                    if (customProperty.Value is string jsonString)
                    {
                        try
                        {
                            var token = JToken.ReadFrom(new JsonTextReader(new StringReader(jsonString)));
                            if (token is JObject)
                            {
                                customProperty.Value = (JObject)token;
                            }
                            else if (token is JArray)
                            {
                                customProperty.Value = (JArray)token;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A value that fails to parse is logged and left out of the output
                            // entirely.
                            _logger.Log($"Value of custom property '{customProperty.Name}' of {extensibleEntity.GetType().Name} '{extensibleEntity.Name}' could not be parsed: {ex.Message}");
                            continue;
                        }
                    }
                }

                // Add throws if two unmatched custom properties share a name.
                temporaryDictionary.Add(customProperty.Name, customProperty.Value);
            }
        }

        foreach (var keyValuePair in temporaryDictionary)
        {
            // The indexer overwrites any entry already present under the same key.
            jsonExtensibleEntity.CustomProperties[keyValuePair.Key] = keyValuePair.Value;
        }
    }
}
