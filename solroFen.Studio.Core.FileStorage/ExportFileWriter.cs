using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.FileStorage;

/// <summary>
/// Writes the files of an export; missing target folders are created. JSON names are camel case
/// (names given by an attribute and dictionary keys stay as they are).
/// </summary>
public class ExportFileWriter : IExportFileWriter
{
    private readonly JsonSerializerSettings _serializerSettings = new()
    {
        ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
        Formatting = Formatting.Indented
    };

    public void WriteJson(string directory, string fileName, object jsonObject)
    {
        Directory.CreateDirectory(directory);
        File.WriteAllText(Path.Combine(directory, fileName), JsonConvert.SerializeObject(jsonObject, _serializerSettings));
    }

    public void CopyFile(string sourceFile, string destinationFile, bool overwrite = false)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(destinationFile))!);
        File.Copy(sourceFile, destinationFile, overwrite);
    }
}
