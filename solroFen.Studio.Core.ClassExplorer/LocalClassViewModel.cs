/*
 * Wraps a local class for the class explorer tree, keeping its child attribute nodes, display text
 * and property definitions in step with the underlying class model. Attribute nodes are created
 * through the application kernel and kept sorted by name as they change. Model property changes
 * refresh validity, the display name and the remote-class reference, while attribute collection
 * changes add, remove or rebuild child nodes. Picking a different remote class through the
 * reference is handed to the local class manager, which updates the model.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.ClassExplorer.Resources;
using System.Windows;
using solroFen.Studio.Core.Utilities;

namespace solroFen.Studio.Core.ClassExplorer;

public class LocalClassViewModel : LocalObjectViewModel
{
    private readonly IRemoteClassManager _remoteManager;
    private readonly ClassExplorerViewModel _classExplorer;
    private readonly ILocalClassManager _localClassManager;
    private readonly IApplicationKernel _kernel;

    public LocalClass LocalClass { get; }

    public Contract.Referencing.Reference<Entities.Classes.RemoteClass> RemoteClass { get; }

    /// <summary>
    /// The class counts as valid only while the model has a remote class assigned.
    /// </summary>
    public override bool IsValid => LocalClass.RemoteClass != null;
    public override string DisplayName => Name + " (" + LocalClass.RemoteClassPrintName + ")";
    public override string TypeName => Resources.Translations.Class;
    public override string Icon => "ClassIcon";

    /// <summary>
    /// Clears all children and creates one node per model attribute, in model order; the sorted
    /// view reorders them afterwards.
    /// </summary>
    private void BuildAttributes()
    {
        Items.Clear();

        foreach (var attribute in LocalClass.Attributes)
        {
            BuildAttribute(attribute);
        }
    }

    private void AddSorting()
    {
        // Sorts child nodes by Name, ascending; live sorting lets a renamed attribute move to its
        // new place without rebuilding the view.
        CollectionView.SortDescriptions.Add(new SortDescription { PropertyName = "Name", Direction = ListSortDirection.Ascending });

        if (CollectionView is ListCollectionView listCollectionView)
        {
            listCollectionView.IsLiveSorting = true;
        }
    }

    private void BuildAttribute(LocalAttribute attribute)
    {
        // The kernel receives both the owning class and the attribute, so each node knows which
        // class it belongs to.
        var attributeViewModel = _kernel.Resolve<LocalAttributeViewModel>(LocalClass, attribute);
        Items.Add(attributeViewModel);
    }

    protected override List<PropertyDefinition> BuildPropertiesInternal()
    {
        var properties = base.BuildPropertiesInternal();

        // Appends a remote-class entry and a read-only, unlabelled list of attribute names after
        // whatever the base class defines.
        properties.Add(new PropertyDefinition(nameof(RemoteClass),
            Resources.Translations.RemoteClass, Resources.Translations.RemoteAttributeDescription, "ClassIcon", Resources.Translations.General)
        { IsExclusive = true, });

        properties.Add(new ListPropertyDefinition(nameof(Items), Resources.Translations.Attributes,
            Resources.Translations.AttributesDescription)
        {
            Items =
            [
                new PropertyDefinition(nameof(Name), Resources.Translations.AttributeName, Resources.Translations.AttributeNameDescription)
                {
                    IsReadOnly = true, ShowLabel = false,
                },
            ],
        });

        return properties;
    }

    /// <summary>
    ///     Determines whether the viewmodel (or one of its children) matches the filter. This is only used to display the child
    ///     elements according to the search filter of the TreeView.
    /// </summary>
    /// <param name="filter">The filter being used in the TreeView</param>
    /// <returns>True if the viewmodel matches the filter. Otherwise, false.</returns>
    public override bool MatchesFilter(string filter)
    {
        // See if the name, the remote class or one of the attributes matches the filter
        return Name.Contains(filter, StringComparison.OrdinalIgnoreCase) ||
               LocalClass.RemoteClassPrintName?.Contains(filter, StringComparison.OrdinalIgnoreCase) == true ||
               Items.Any(child =>
               {
                   // Only attribute nodes are checked; any other kind of child never counts as a
                   // match.
                   if (child is LocalAttributeViewModel attributeViewModel) return attributeViewModel.MatchesFilter(filter);
                   return false;
               });
    }

    private void RemoteClass_ReferencedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Sends the newly referenced remote class to the manager, which applies it to the local
        // class model.
        _localClassManager.UpdateLocalClass(LocalClass, RemoteClass.ReferencedItem);
    }

    private void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(LocalClass.RemoteClass):
                RaisePropertyChanged(nameof(IsValid));
                RaisePropertyChanged(nameof(RemoteClass));
                RaisePropertyChanged(nameof(DisplayName));
                // Copies the model's remote class into the reference so the two agree, then
                // rebuilds the property definitions.
                RemoteClass.ReferencedItem = LocalClass.RemoteClass;
                BuildProperties();
                break;
            case nameof(LocalClass.Name):
                // Copies the model name into the tree node, which feeds both the display name and
                // the name-based sorting.
                Name = LocalClass.Name;
                RaisePropertyChanged(nameof(DisplayName));
                break;
        }
    }

    private void Model_AttributesChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var oldAttribute in e.OldItems?.OfType<LocalAttribute>() ?? [])
        {
            // Finds the node for a removed attribute by reference; an attribute with no node is
            // skipped.
            var attributeViewModel = Items.OfType<LocalAttributeViewModel>().FirstOrDefault(a => a.LocalAttribute == oldAttribute);

            if (attributeViewModel != null)
            {
                Items.Remove(attributeViewModel);
                // If the removed node was selected, the explorer recalculates its selection.
                if (attributeViewModel.IsSelected)
                {
                    _classExplorer.UpdateSelection();
                }
            }
        }

        foreach (var attribute in e.NewItems?.OfType<LocalAttribute>() ?? [])
        {
            BuildAttribute(attribute);
        }

        // A Reset carries no old or new items, so the children are rebuilt from the model instead.
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            BuildAttributes();
        }
    }
}
