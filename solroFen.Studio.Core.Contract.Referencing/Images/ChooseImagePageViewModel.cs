/*
 * Builds the image list for the image wizard and tells the wizard when the page is valid. The view
 * model watches each item's IsSelected and raises IsValid whenever it changes, so the wizard can
 * check the page again. Confirming a selection moves the wizard on.
 */
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Referencing.Images;

/// <summary>
/// Lists the Empty entry and then the project's image files by id; the existing image, or Empty
/// when there is none, starts selected.
/// </summary>
public class ChooseImagePageViewModel : HierarchyObject<ImageViewModel>, IValidatingWizardPage
{
    private readonly WizardViewModel _wizard;

    internal ChooseImagePageViewModel(Project project, ChooseImageWizardViewModel wizard, IFileSystem fileSystem, FileAsset? existingValue)
    {
        _wizard = wizard;

        Items.Add(new EmptyImageViewModel());
        // Ids sort case-insensitively: "Logo", "arrow" and "Banner" are listed as "arrow",
        // "Banner", "Logo".
        foreach (var imageFile in project.ImageFiles.OrderBy(f => f.Id, StringComparer.OrdinalIgnoreCase))
        {
            Items.Add(new ImageFileViewModel(imageFile, fileSystem));
        }

        // Items.First() is the Empty entry added above. A null value, or an image not among the
        // project's files, therefore starts on Empty.
        var existing = Items.OfType<ImageFileViewModel>().FirstOrDefault(i => i.ImageFile == existingValue) ?? Items.First();
        existing.IsSelected = true;

        foreach (var item in Items)
        {
            // The weak event manager passes on only changes named IsSelected and does not keep
            // this view model alive through the items.
            PropertyChangedEventManager.AddHandler(item, Item_PropertyChanged, nameof(IsSelected));
        }
    }

    /// <summary>
    /// The page is valid while at least one item is selected.
    /// </summary>
    public override bool IsValid => AllItems.Any(i => i.IsSelected);

    internal void ConfirmCurrentSelection()
    {
        _wizard.GoNext();
    }

    private void Item_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // The selection itself is not checked here; listeners only learn that IsValid may have
        // changed.
        RaisePropertyChanged(nameof(IsValid));
    }
}
