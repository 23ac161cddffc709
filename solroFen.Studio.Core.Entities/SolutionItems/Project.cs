using solroFen.Studio.Core.Contract.Extensions;

namespace solroFen.Studio.Core.Entities.SolutionItems;

/// <summary>
/// A project of a solution; its id is the project file's path relative to the solution directory.
/// </summary>
public class Project : SolutionItem, ICloneable
{
    /// <summary>
    /// Files with these extensions are the project's images.
    /// </summary>
    private static readonly string[] ImageExtensions = [".png", ".jpg", ".jpeg", ".gif", ".bmp", ".svg"];

    private string _exportDirectory = string.Empty;
    private Version _version = new();
    private FolderAsset _root;

    public Project(string? id, string name, Solution solution)
    {
        Id = id ?? string.Empty;
        Name = name;
        Solution = solution;
        _root = new FolderAsset(string.Empty, name, this);
    }

    public override string Icon => "ProjectIcon";

    public Solution Solution { get; }

    public Workspace Workspace => Solution.Workspace;

    /// <summary>
    /// The export directory, relative to the project or absolute; empty means "export".
    /// </summary>
    public string ExportDirectory
    {
        get => _exportDirectory;
        set => SetPersistentProperty(ref _exportDirectory, value);
    }

    public Version Version
    {
        get => _version;
        set => SetPersistentProperty(ref _version, value);
    }

    /// <summary>
    /// The project's folder; all assets hang below it.
    /// </summary>
    public FolderAsset Root
    {
        get => _root;
        set => SetProperty(ref _root, value);
    }

    /// <summary>
    /// The items directly inside the project: the content of its root folder.
    /// </summary>
    public virtual IEnumerable<ProjectItem> Items => Root.Items;

    /// <summary>
    /// All items inside the project, depth first.
    /// </summary>
    public IEnumerable<ProjectItem> AllItems => Items.Flatten(item => item.Items);

    public IEnumerable<FileAsset> ImageFiles => AllItems.OfType<FileAsset>()
        .Where(file => ImageExtensions.Contains(Path.GetExtension(file.Name), StringComparer.OrdinalIgnoreCase));

    public virtual object Clone()
    {
        return new Project(Id, Name, Solution)
        {
            Root = Root,
            ExportDirectory = ExportDirectory,
            Version = Version
        };
    }
}
