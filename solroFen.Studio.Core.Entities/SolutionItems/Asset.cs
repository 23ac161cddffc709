/*
 * Project item forming a tree of assets, where each asset keeps its child assets and a link to its
 * parent. Add and Remove keep both sides of that link in step. Items extends the base items with
 * the direct children, and Parents walks upward from the immediate parent to the root.
 */
using System.Collections.ObjectModel;

namespace solroFen.Studio.Core.Entities.SolutionItems;

public abstract class Asset : ProjectItem
{
    private readonly Project _project;
    private Asset? _parent;
    public ObservableCollection<Asset> Assets { get; } = new();

    public Asset(string id, string name, Project project) : base(project)
    {
        Id = id;
        Name = name;

        _project = project;
    }

    public override IEnumerable<ProjectItem> Items => base.Items.Concat(Assets);

    public Asset? Parent
    {
        get => _parent;
        set => SetProperty(ref _parent, value);
    }

    public IEnumerable<Asset> Parents
    {
        get
        {
            var current = Parent;
            while (current is not null)
            {
                yield return current;
                current = current.Parent;
            }
        }
    }

    public Solution Solution => _project.Solution;

    public void Add(Asset asset)
    {
        Assets.Add(asset);
        asset.Parent = this;
    }

    public void AddRange(IEnumerable<Asset> assets)
    {
        foreach (var asset in assets)
            Add(asset);
    }

    public void Remove(Asset asset)
    {
        // Parent is cleared only when the asset really was a child here, so removing an asset held
        // elsewhere leaves its parent link alone.
        if (Assets.Remove(asset))
        {
            asset.Parent = null;
        }
    }
}
