/*
 * Copies a dictionary of loosely typed values onto an entity as CustomProperty entries, choosing a
 * declared type from the runtime type of each value. The value cases it matches are those
 * Newtonsoft.Json produces: string, bool, long, double and JArray.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Web.Import.WorkflowItems;

internal class CustomPropertyImporter
{
    internal void ImportCustomProperties(EditorEntity extensibleEntity, Dictionary<string, object> customProperties)
    {
        foreach (var customProperty in customProperties)
        {
            System.Type propertyType;
            object? propertyValue = null;
            // A long is declared as int while the stored value stays the boxed long. A JArray is
            // declared as object[] but stored as its JSON text from ToString. Any other type is
            // declared as object and stored as its ToString text, and a null value leaves Value
            // null.
            switch (customProperty.Value)
            {
                case string str:
                    propertyType = typeof(string);
                    propertyValue = customProperty.Value;
                    break;
                case bool boolValue:
                    propertyType = typeof(bool);
                    propertyValue = customProperty.Value;
                    break;
                case long intValue:
                    propertyType = typeof(int);
                    propertyValue = customProperty.Value;
                    break;
                case double floatValue:
                    propertyType = typeof(double);
                    propertyValue = customProperty.Value;
                    break;
                case Newtonsoft.Json.Linq.JArray arrayValue:
                    propertyType = typeof(object[]);
                    propertyValue = customProperty.Value.ToString();
                    break;
                default:
                    propertyType = typeof(object);
                    if (customProperty.Value != null)
                    {
                        propertyValue = customProperty.Value.ToString();
                    }
                    break;
            }
            var cp = new CustomProperty(customProperty.Key, propertyType)
            {
                Value = propertyValue
            };
            // Every key adds one entry, and nothing here checks whether the entity already holds a
            // property with that name.
            extensibleEntity.CustomProperties.Add(cp);
        }
    }
}
