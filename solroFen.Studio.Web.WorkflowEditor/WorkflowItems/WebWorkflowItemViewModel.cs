/*
 * Base for web workflow item view models. It passes the editor and model to the core base class
 * and also exposes the editor with its web-specific type.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems;

public abstract class WebWorkflowItemViewModel<T>(WebWorkflowEditorViewModel editor, T model)
    : WorkflowItemViewModel<T>(editor, model), IWebWorkflowItemViewModel where T : WebWorkflowItem
{
    public WebWorkflowEditorViewModel Editor { get; } = editor;
}
