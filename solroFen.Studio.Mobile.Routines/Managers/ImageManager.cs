/*
 * Creates, edits and deletes Image workflow items. A new image is made by the shared creator and
 * starts with UniformToFill stretch. Its file, background color and stretch are then changed
 * through the modifier, which takes the property by name, and deletion goes through the remover.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class ImageManager : IImageManager
{
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemModifier _modifier;

    public ImageManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover, IWorkflowItemModifier modifier)
    {
        _creator = creator;
        _remover = remover;
        _modifier = modifier;
    }

    public Image CreateImage(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        var image = _creator.CreateRootItem<Image>(workflow, position, "Image");
        image.Stretch = Stretch.UniformToFill;
        return image;
    }

    public void DeleteImage(Image image)
    {
        _remover.Remove(image);
    }

    /// <summary>
    /// A null file is passed on unchanged as the new ImageFile value.
    /// </summary>
    public void SetFile(Image image, FileAsset? file)
    {
        _modifier.SetValue(image, "ImageFile", file);
    }

    public void SetBackgroundColor(Image image, Color color)
    {
        _modifier.SetValue(image, "BackgroundColor", color);
    }

    public void SetStretch(Image image, Stretch stretch)
    {
        _modifier.SetValue(image, "Stretch", stretch);
    }
}
