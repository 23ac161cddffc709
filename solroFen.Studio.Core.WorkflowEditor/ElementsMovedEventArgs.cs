namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Handler signature for notifications that carry ElementsMovedEventArgs.
/// </summary>
public delegate void ElementsMovedEventHandler(object sender, ElementsMovedEventArgs e);

/// <summary>
/// Carries the elements a drag moved; raised once when the drag ends.
/// </summary>
public class ElementsMovedEventArgs : EventArgs
{
    public ElementsMovedEventArgs(ElementsMovedData[] data)
    {
        Data = data;
    }

    public ElementsMovedData[] Data { get; }
}
