/*
 * Names the mouse interaction modes of the workflow editor.
 */
namespace solroFen.Studio.Core.WorkflowEditor;

public enum MouseHandlingMode
{
    None,
    MarqueeSelection,
    Panning,
    Dragging
}
