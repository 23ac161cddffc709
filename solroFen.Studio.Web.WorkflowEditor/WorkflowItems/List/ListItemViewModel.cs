using solroFen.Studio.Core.Contract;
using System.Collections.Generic;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.List;

/// <summary>
/// Represents a list item.
/// </summary>
/// <param name="title">The title of the list item.</param>
/// <param name="displayColor">The display color of the list item.</param>
public class ListItemViewModel(string title, string displayColor) : ObservableObject, IPreviewItem
{
    /// <summary>
    /// Gets the title.
    /// </summary>
    public string Title { get; } = title;

    /// <summary>
    /// Gets the display color.
    /// </summary>
    public string DisplayColor { get; } = displayColor;
}
