using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Classes;

namespace solroFen.Studio.Core.ClassExplorer.AddClass;

/// <summary>
/// Remote classes are equal only when both are non-null and share an Id. A null equals nothing, not
/// even another null.
/// </summary>
internal class RemoteClassEqualityComparer : IEqualityComparer<RemoteClass>
{
    public bool Equals(RemoteClass? x, RemoteClass? y)
    {
        return x != null && y != null && x.Id == y.Id;
    }

    public int GetHashCode(RemoteClass obj)
    {
        // The hash uses only the Id, matching Equals.
        return obj.Id.GetHashCode();
    }
}

public class RemoteClassViewModel : HierarchyObject<RemoteClassViewModel>
{
    public RemoteClassViewModel(RemoteClass remoteClass)
    {
        RemoteClass = remoteClass;
        Name = RemoteClass.Name;
    }

    public RemoteClass RemoteClass { get; }

    /// <summary>
    /// The search runs on this text, so a hit in either the name or the print name counts.
    /// </summary>
    public string DisplayName => Name + " (" + RemoteClass.PrintName + ")";

    /// <summary>
    ///     Determines whether the viewmodel (or one of its children) matches the filter. This is only used to display the child
    ///     elements according to the search filter of the TreeView.
    /// </summary>
    /// <param name="filter">The filter being used in the TreeView</param>
    /// <returns>True if the viewmodel matches the filter. Otherwise, false.</returns>
    public override bool MatchesFilter(string filter)
    {
        // See if the name matches the filter
        return DisplayName.Contains(filter, StringComparison.OrdinalIgnoreCase);
    }
}
