using System.Windows;

namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// One moved container with its model position before and after the drag.
/// </summary>
public class ElementsMovedData
{
    public ElementsMovedData(FrameworkElement item, Point oldPosition, Point newPosition)
    {
        Item = item;
        OldPosition = oldPosition;
        NewPosition = newPosition;
    }

    public FrameworkElement Item { get; }

    public Point OldPosition { get; }

    public Point NewPosition { get; }
}
