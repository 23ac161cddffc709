using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage.Resources;

namespace solroFen.Studio.Core.FileStorage;

/// <summary>
/// Checks that every JSON file an export wrote, in the folder and its subfolders, can be read
/// back as JSON.
/// </summary>
public class JsonFilesValidator : IJsonFilesValidator
{
    public IEnumerable<ExportIssue> ValidateJsonFilesInDirectory(Project project, string rootDirectory)
    {
        var issues = new List<ExportIssue>();
        foreach (var file in Directory.EnumerateFiles(rootDirectory, "*.json", SearchOption.AllDirectories))
        {
            try
            {
                JToken.Parse(File.ReadAllText(file));
            }
            catch (JsonReaderException e)
            {
                issues.Add(new ExportIssue { Id = "CEX0003", Message = string.Format(Translations.ExportedFileIsNoValidJsonMessage, file, e.Message), Project = project, Severity = Severity.Error });
            }
        }

        return issues;
    }
}
