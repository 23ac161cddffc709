/*
 * View model wrapping a GanttView entity for the workflow editor: the constructor hands editor and
 * model to the base class, TypeName returns the Translations label, and IsEdgeSource is always
 * false.
 */
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.GanttView
{
    public class GanttViewViewModel : WebWorkflowItemViewModel<solroFen.Studio.Web.Entities.GanttView>
    {

        public GanttViewViewModel(WebWorkflowEditorViewModel editor, solroFen.Studio.Web.Entities.GanttView model) : base(editor, model)
        {

        }


       public override string TypeName => Translations.GanttView;
 
        public override bool IsEdgeSource => false;
        

    }


}
