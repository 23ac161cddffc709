/*
 * Abstract base for web workflow item view models, giving them a typed reference to the web editor
 * while passing the editor and item on to the shared base.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.WorkflowEditor;

namespace solroFen.Studio.Web.WorkflowEditor
{
    public abstract class WebWorkflowItemViewModel : WorkflowItemViewModel
    {
        #region Constructor

        public WebWorkflowItemViewModel(WebWorkflowEditorViewModel editor, WorkflowItem workflowItem) : base(editor, workflowItem)
        {
            Editor = editor;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Kept as the web editor type so subclasses can use web-specific editor members without
        /// casting.
        /// </summary>
        public WebWorkflowEditorViewModel Editor { get; }

        #endregion
    }
}
