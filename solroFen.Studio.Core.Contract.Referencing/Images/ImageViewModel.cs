/*
 * Common base that lets Empty and image file items share one hierarchy.
 */
namespace solroFen.Studio.Core.Contract.Referencing.Images;

public abstract class ImageViewModel : HierarchyObject<ImageViewModel> { }
