/*
 * Entity edited inside a file; its project and solution come from that file asset.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Entities;

public abstract class EditorEntity : ExtensibleEntity
{
    public abstract FileAsset File { get; }

    public Project Project => File.Project;
    public Solution Solution => File.Solution;
}
