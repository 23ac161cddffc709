using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Shell.ImageViewer;

/// <summary>
/// An opened image file. Images are only shown, so the editor never becomes modified.
/// </summary>
public class ImageEditor : Editor
{
    public ImageEditor(FileAsset file)
        : base(file)
    {
    }

    public override string Icon => "ImageIcon";
}
