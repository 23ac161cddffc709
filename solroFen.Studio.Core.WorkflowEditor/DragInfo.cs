using System.Windows;

namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// One element taking part in a drag: the container being moved and the point of it that was
/// grabbed, relative to its top-left corner.
/// </summary>
public class DragInfo
{
    public DragInfo(FrameworkElement item, Vector offset)
    {
        Item = item;
        Offset = offset;
    }

    public FrameworkElement Item { get; }

    public Vector Offset { get; }
}
