/*
 * Stores per-user options as indented JSON and a document layout as raw text inside a ".studio"
 * folder in the directory of the solution path. Loads return a new UserOptions or null when no
 * directory can be derived or the file is missing. Saves create the folder as hidden when it is
 * absent and write UTF-8 text.
 */
using Newtonsoft.Json;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.IO;
using System.Text;

namespace solroFen.Studio.Core.FileStorage;

public class UserOptionsRepository : IUserOptionsRepository
{
    private const string _optionsFileName = "options.json";
    private const string _documentLayoutFileName = "document.layout";

    /// <inheritdoc />
    public UserOptions LoadUserOptions(Solution solution)
    {
        // solution.Id is treated as a file path; GetDirectoryName gives null for a root path,
        // which means defaults are returned.
        var directory = Path.GetDirectoryName(solution.Id);
        if (directory == null)
        {
            return new UserOptions();
        }

        var studioDirectory = Path.Combine(directory, ".studio");
        var filePath = Path.Combine(studioDirectory, _optionsFileName);
        if (!File.Exists(filePath))
        {
            return new UserOptions();
        }

        var content = File.ReadAllText(filePath);
        var options = JsonConvert.DeserializeObject<UserOptions>(content);
        // Content such as "null" deserializes to null, so a default instance is returned in its
        // place.
        options ??= new UserOptions();
        return options;
    }

    /// <inheritdoc />
    public void SaveUserOptions(Solution solution, UserOptions options)
    {
        var directory = Path.GetDirectoryName(solution.Id);
        if (directory == null)
        {
            return;
        }

        var studioDirectory = Path.Combine(directory, ".studio");
        // The folder must exist before WriteAllText, which does not create directories.
        EnsureHiddenDirectoryExists(studioDirectory);

        var filePath = Path.Combine(studioDirectory, _optionsFileName);
        var content = JsonConvert.SerializeObject(options, Formatting.Indented);
        File.WriteAllText(filePath, content, Encoding.UTF8);
    }

    private static void EnsureHiddenDirectoryExists(string directory)
    {
        // Attributes are set only when the folder is created, so an existing folder keeps whatever
        // attributes it has.
        if (!Directory.Exists(directory))
        {
            var info = Directory.CreateDirectory(directory);
            info.Attributes = FileAttributes.Directory | FileAttributes.Hidden;
        }
    }

    /// <inheritdoc />
    public void SaveDocumentLayout(string solutionId, string serializedDocumentLayout)
    {
        var directory = Path.GetDirectoryName(solutionId);
        if (directory == null)
        {
            return;
        }

        var studioDirectory = Path.Combine(directory, ".studio");
        EnsureHiddenDirectoryExists(studioDirectory);

        var filePath = Path.Combine(studioDirectory, _documentLayoutFileName);
        // The layout is written as given, with no serialization step here.
        File.WriteAllText(filePath, serializedDocumentLayout, Encoding.UTF8);
    }

    /// <inheritdoc />
    public string? LoadDocumentLayout(string solutionId)
    {
        var solutionDirectory = Path.GetDirectoryName(solutionId);
        if (solutionDirectory == null)
        {
            return null;
        }

        var directory = Path.Combine(solutionDirectory, ".studio");
        var filePath = Path.Combine(directory, _documentLayoutFileName);
        if (!File.Exists(filePath))
        {
            return null;
        }

        // The stored text is returned unparsed; interpreting it is left to the caller.
        var xml = File.ReadAllText(filePath);
        return xml;
    }
}
