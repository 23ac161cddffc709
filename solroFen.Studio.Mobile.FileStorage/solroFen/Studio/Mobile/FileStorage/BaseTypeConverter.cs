/*
 * Reads JSON objects as WorkflowItemData or a subtype, choosing the concrete type from the "$type"
 * property. If that name can't be resolved, it retries with the short class name in the namespace
 * and assembly of MobileViewData. Writing is not supported.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage;

internal class BaseTypeConverter : JsonConverter
{
    public override bool CanWrite => false;

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(WorkflowItemData);
    }

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue,
        JsonSerializer serializer)
    {
        var jo = JObject.Load(reader);
        var typeToken = jo["$type"]?.Value<string>();
        var type = Type.GetType(typeToken ?? string.Empty);
        if (type == null)
        {
            // For example, "A.B.Foo, Lib" becomes "Foo" here, then "{MobileViewData
            // namespace}.Foo, {its assembly}".
            typeToken = typeToken?.Split(",").FirstOrDefault();
            typeToken = typeToken?.Split(".").LastOrDefault();
            var nameSpace = typeof(Data.MobileViewData).Namespace ?? string.Empty;
            var libraryName = typeof(Data.MobileViewData).Assembly.GetName().Name;
            typeToken = $"{nameSpace}.{typeToken}, {libraryName}";
            type = Type.GetType(typeToken ?? string.Empty);
        }

        // A missing, unresolvable or unrelated type gives null instead of an exception.
        if (type == null || !objectType.IsAssignableFrom(type))
            return null;

        try
        {
            return jo.ToObject(type);
        }
        catch (Exception)
        {
            // Any deserialization failure also gives null.
            return null;
        }
    }

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
