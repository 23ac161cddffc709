namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Handler signature for notifications that carry ElementsMovedEventArgs.
/// </summary>
public delegate void ElementsMovedEventHandler(object sender, ElementsMovedEventArgs e);
