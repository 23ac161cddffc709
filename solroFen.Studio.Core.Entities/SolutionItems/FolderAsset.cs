namespace solroFen.Studio.Core.Entities.SolutionItems;

/// <summary>
/// A folder inside a project; the project's root folder has the id "".
/// </summary>
public class FolderAsset : Asset
{
    public FolderAsset(string id, string name, Project project) : base(id, name, project)
    {
    }

    public override string Icon => "FolderIcon";
}
