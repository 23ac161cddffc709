/*
 * Wraps a scheduler view entity as a workflow item of the web workflow editor. It hands the editor
 * and model unchanged to the generic base and only sets the shown type name and edge behaviour.
 */
using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.SchedulerView
{
    /// <summary>
    /// A <see cref="SchedulerViewViewModel"/> represents a scheduler view.
    /// </summary>
    public class SchedulerViewViewModel : WebWorkflowItemViewModel<Entities.SchedulerView>
    {
        public override string TypeName => Translations.SchedulerView;
        /// <summary>
        /// Returning false means edges cannot be started from a scheduler view, though it may still
        /// be a target.
        /// </summary>
        public override bool IsEdgeSource => false;

        public SchedulerViewViewModel(
            WebWorkflowEditorViewModel editor,
            Entities.SchedulerView model)
            : base(editor, model)
        {
        }
    }
}
