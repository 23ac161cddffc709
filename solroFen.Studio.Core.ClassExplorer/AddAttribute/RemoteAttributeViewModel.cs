using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Classes;

namespace solroFen.Studio.Core.ClassExplorer.AddAttribute;

/// <summary>
/// Leaf node for one remote attribute in the add-attribute tree.
/// </summary>
public class RemoteAttributeViewModel : HierarchyObject<RemoteAttributeViewModel>
{
    public RemoteAttributeViewModel(RemoteAttribute remoteAttribute)
    {
        RemoteAttribute = remoteAttribute;
        Name = RemoteAttribute.Name;
    }

    public RemoteAttribute RemoteAttribute { get; }

    /// <summary>
    /// The filter searches this combined text, so a hit in either the name or the print name
    /// counts.
    /// </summary>
    public string DisplayName => Name + " (" + RemoteAttribute.PrintName + ")";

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
