namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.List;

/// <summary>
/// Marks what the preview of a list shows: its column headers and the values of its rows.
/// </summary>
public interface IPreviewItem
{
}
