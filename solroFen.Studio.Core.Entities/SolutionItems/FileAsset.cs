namespace solroFen.Studio.Core.Entities.SolutionItems;

/// <summary>
/// A file inside a project; its id is the path relative to the project directory.
/// </summary>
public class FileAsset : Asset
{
    public FileAsset(string id, string name, Project project) : base(id, name, project)
    {
    }

    public override string Icon => "FileIcon";

    public string NameWithoutExtension => Path.GetFileNameWithoutExtension(Name);
}
