/*
 * View model wrapping a KanbanView entity for the workflow editor: the constructor hands editor
 * and model to the base class, TypeName returns the Translations label, and IsEdgeSource is always
 * false.
 */
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.KanbanView
{
    public class KanbanViewViewModel : WebWorkflowItemViewModel<solroFen.Studio.Web.Entities.KanbanView>
    {

        public KanbanViewViewModel(WebWorkflowEditorViewModel editor, solroFen.Studio.Web.Entities.KanbanView model) : base(editor, model)
        {

        }


       public override string TypeName => Translations.KanbanView;
 
        public override bool IsEdgeSource => false;
        

    }


}
