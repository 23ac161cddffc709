/*
 * View model for a teaser item that exposes its text colour and image to the property grid and
 * keeps them in step with the model. The image is held in a Reference of FileAsset filled through
 * an image selector for the teaser's web project. Picking an image writes it to the model and
 * refreshes ImageFilePath, and model changes flow back into the reference, the title and
 * TextColor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Images;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.CockpitEditor.Resources;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Teaser;

public class TeaserViewModel : CockpitItemViewModel
{
    #region Fields

    private readonly IFileSystem _fileSystem;
    #endregion

    #region Constructors

    /// <summary>
    /// The file system is kept so the image path can be resolved later, and the weak event managers
    /// stop the model and reference from keeping this view model alive.
    /// </summary>
    public TeaserViewModel(CockpitEditorViewModel editor, Web.Entities.Teaser teaser, IFileSystem fileSystem)
        : base(editor, teaser)
    {
        Teaser = teaser;
        _fileSystem = fileSystem;

        // Model changed
        PropertyChangedEventManager.AddHandler(teaser, Teaser_PropertyChanged, string.Empty);

        // Initialize references
        var imageSelector = new ImageSelector(fileSystem, teaser.WebProject);
        Image = new Reference<FileAsset>(imageSelector.SelectImage, Teaser.Image);
        PropertyChangedEventManager.AddHandler(Image, Image_PropertyChanged, nameof(Image.ReferencedItem));
    }
    #endregion

    #region Properties

    /// <summary>
    /// Null when no image is referenced; otherwise the asset's absolute path from the file system.
    /// </summary>
    public string ImageFilePath => Image.ReferencedItem is FileAsset image ? _fileSystem.GetAbsolutePath(image) : null;

    public Web.Entities.Teaser Teaser { get; }

    public override string TypeName => Translations.Teaser;

    public override string Icon => "ImageIcon";

    public Color TextColor
    {
        get => Teaser.TextColor;
        set => Teaser.TextColor = value;
    }

    public Reference<FileAsset> Image { get; }
    #endregion

    #region Methods

    protected override List<PropertyDefinition> BuildPropertiesInternal()
    {
        var list = base.BuildPropertiesInternal();
        list.Add(new PropertyDefinition(nameof(TextColor), Translations.TextColor, Translations.TextColorDescription, "ColorIcon", Translations.General));
        list.Add(new PropertyDefinition(nameof(Image), Translations.Image, Translations.ImageDescription, "ImageIcon", Translations.General, 1));
        return list;
    }
    #endregion

    #region Event Handling

    /// <summary>
    /// ImageFilePath is derived from the reference, so its change has to be raised by hand whenever
    /// the picked image changes.
    /// </summary>
    private void Image_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        Teaser.Image = Image.ReferencedItem;
        RaisePropertyChanged(nameof(ImageFilePath));
    }

    /// <summary>
    /// A rename is copied into the item's Title text, colour changes are re-raised under the view
    /// model's name, and an image set on the model is pushed into the reference.
    /// </summary>
    private void Teaser_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(Entities.Teaser.Name):
                Title.Text = Teaser.Name;
                break;
            case nameof(Entities.Teaser.TextColor):
                RaisePropertyChanged(nameof(TextColor));
                break;
            case nameof(Entities.Teaser.Image):
                Image.ReferencedItem = Teaser.Image;
                break;
        }
    }
    #endregion
}
