using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace solroFen.Studio.Web.Json;

/// <summary>
/// Reads a View as the subclass its "type" names; writing is left to the default serializer.
/// </summary>
public class ViewConverter : JsonConverter
{
    private static readonly Dictionary<string, Type> ViewTypes = new()
    {
        ["list"] = typeof(List),
        ["detail"] = typeof(Form),
        ["tabbed"] = typeof(TabBar),
        ["wizard"] = typeof(Wizard),
        ["kanban"] = typeof(KanbanView),
        ["gantt"] = typeof(GanttView),
        ["entity_matrix"] = typeof(MatrixView),
        ["timeline"] = typeof(TimelineView),
        ["scheduler"] = typeof(SchedulerView),
        ["recurrenceeditor"] = typeof(RecurrenceView),
    };

    public override bool CanWrite => false;

    public override bool CanConvert(Type objectType) => typeof(View).IsAssignableFrom(objectType);

    /// <summary>
    /// The attribute is inherited, so this also runs for a requested subclass. Populate fills the
    /// object without calling the converter again.
    /// </summary>
    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
            return null;

        var json = JObject.Load(reader);
        var viewType = objectType;
        if (objectType == typeof(View) || objectType.IsAbstract)
        {
            var type = json.GetValue("type", StringComparison.OrdinalIgnoreCase)?.ToString();
            viewType = type != null && ViewTypes.TryGetValue(type, out var subclass) && objectType.IsAssignableFrom(subclass)
                ? subclass
                : objectType;
        }

        var view = serializer.ContractResolver.ResolveContract(viewType).DefaultCreator!();
        using var viewReader = json.CreateReader();
        serializer.Populate(viewReader, view);
        return view;
    }

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
