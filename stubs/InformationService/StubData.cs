// Stand-in for the PitIS information service: the data file it answers from (users, login languages, classes, entities).
using System.Text.Json;
using System.Text.Json.Serialization;
using VellaLio;

namespace solroFen.Studio.Stubs.InformationService;

/// <summary>
/// Classes and languages use the service's own data classes, so the file holds what the service sends;
/// entities are listed per class name as attribute name/value pairs.
/// </summary>
public class StubData
{
    public List<Logon> Users { get; set; } = [];

    public List<LoginLanguage> Languages { get; set; } = [];

    public List<EntityDescriptor> Classes { get; set; } = [];

    public Dictionary<string, List<Dictionary<string, string?>>> Entities { get; set; } = [];

    public static StubData Load(string path)
    {
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            Converters = { new JsonStringEnumConverter() }
        };
        var data = JsonSerializer.Deserialize<StubData>(File.ReadAllText(path), options) ?? new StubData();

        // The service always sends these arrays, empty when there is nothing, and the client relies on it.
        foreach (var descriptor in data.Classes)
        {
            descriptor.BaseClassnames ??= [];
            descriptor.AttributeDescriptors ??= [];
            foreach (var attribute in descriptor.AttributeDescriptors)
            {
                attribute.DefaultValues ??= [];
            }
        }

        return data;
    }
}
