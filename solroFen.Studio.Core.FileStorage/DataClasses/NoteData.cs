/*
 * Workflow item that adds a text body, which starts empty.
 */
namespace solroFen.Studio.Core.FileStorage.DataClasses;

public class NoteData : WorkflowItemData
{
    public string Text { get; set; } = string.Empty;
}
