using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems
{
    public abstract class WebWorkflowItemViewModel : Core.WorkflowEditor.WorkflowItemViewModel
    {
        /// <summary>
        /// Takes a web-specific item; Editor keeps the web editor type without casting.
        /// </summary>
        public WebWorkflowItemViewModel(WebWorkflowEditorViewModel editor, WebWorkflowItem item) : base(editor, item)
        {
            Editor = editor;
        }

        public WebWorkflowEditorViewModel Editor { get; }
    }
}
