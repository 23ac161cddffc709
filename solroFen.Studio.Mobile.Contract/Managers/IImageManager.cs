/*
 * Defines editing of an image item. It is created in a workflow at a position or deleted, and its
 * source file asset, background color and stretch mode are set separately.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IImageManager
{
    Image? CreateImage(Workflow? workflow, Point position);
    void DeleteImage(Image? image);
    void SetFile(Image? image, FileAsset? file);
    void SetBackgroundColor(Image? image, Color color);
    void SetStretch(Image? image, Stretch stretch);
}
