/*
 * Deserializes workflow item and widget data into the concrete type named by the JSON "$type"
 * property, falling back to a short-name lookup in this assembly; writing is not supported.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage;

internal class BaseTypeConverter : JsonConverter
{
  public override bool CanWrite => false;

  /// <summary>
  /// Matches only the two exact base types, so converting to the concrete subtype with ToObject
  /// below does not re-enter this converter.
  /// </summary>
  public override bool CanConvert(Type objectType)
  {
    return objectType == typeof(WorkflowItemData)
           || objectType == typeof(WidgetData);
  }

  public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue,
    JsonSerializer serializer)
  {
    var jo = JObject.Load(reader);

    var typeName = jo["$type"]?.Value<string>();

    var type = Type.GetType(typeName ?? string.Empty);

    if (type != null && !objectType.IsAssignableFrom(type))
    {
      type = null;
    }

    if (type == null)
    {
      // Keeps only the bare class name, e.g. "A.B.TextWidget, Other" becomes "TextWidget", which
      // is then looked up as "solroFen.Studio.Web.FileStorage.DataClasses.TextWidget" in this
      // assembly.
      typeName = typeName?.Split(",").FirstOrDefault()?.Split(".").LastOrDefault();
      var namespaceStart = GetType().Namespace + ".DataClasses";
      var assembly = GetType().Assembly.GetName().Name;

      typeName = $"{namespaceStart}.{typeName}, {assembly}";

      type = Type.GetType(typeName ?? string.Empty);
    }

    // Unknown, abstract or unrelated types and any conversion failure yield null instead of an
    // exception.
    if (type == null || type.IsAbstract || !objectType.IsAssignableFrom(type))
    {
      return null;
    }

    try
    {
      return jo.ToObject(type);
    }
    catch (Exception)
    {
      return null;
    }
  }

  public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
  {
    throw new NotSupportedException();
  }
}
