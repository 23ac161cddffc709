using solroFen.Studio.Core.Contract.Extensions;
using System.Collections.Specialized;

namespace solroFen.Studio.Core.Entities.SolutionItems;

/// <summary>
/// An item that belongs to one project.
/// </summary>
public abstract class ProjectItem : SolutionItem
{
    protected ProjectItem(Project project)
    {
        Project = project;
    }

    public Project Project { get; }

    /// <summary>
    /// The direct children; none by default.
    /// </summary>
    public virtual IEnumerable<ProjectItem> Items => [];

    /// <summary>
    /// All descendants, depth first.
    /// </summary>
    public IEnumerable<ProjectItem> AllItems => Items.Flatten(item => item.Items);

    /// <summary>
    /// Handler for the child lists of derived items: an added child gets this item's change
    /// observer, a removed one loses it while it is still this item's. Any change of a list counts
    /// as a change to this item.
    /// </summary>
    protected void Items_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var i in e.OldItems?.OfType<ProjectItem>() ?? [])
        {
            if (i.ChangeObserver == ChangeObserver) i.ChangeObserver = null;
        }

        foreach (var i in e.NewItems?.OfType<ProjectItem>() ?? [])
        {
            i.ChangeObserver = ChangeObserver;
        }

        ChangeObserver?.ChangesOccurred(this);
    }
}
