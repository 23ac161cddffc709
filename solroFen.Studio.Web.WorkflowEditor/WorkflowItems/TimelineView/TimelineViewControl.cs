/*
 * Defines the timeline view's web control, which adds nothing to its base class, and its view
 * model. The view model wraps a timeline view entity for the workflow editor, shows a translated
 * type name and reports that the item cannot be an edge source.
 */
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Web.Entities;


namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.TimelineView
{
    public class TimelineViewControl : WebViewControl
    {
        public TimelineViewControl()
        {
        }
    }

    public class TimelineViewViewModel : WebWorkflowItemViewModel<Entities.TimelineView>
    {
        public TimelineViewViewModel( WebWorkflowEditorViewModel editor, Entities.TimelineView model )
           : base( editor, model )
        {
        }

        public override string TypeName => Translations.TimelineView;

        public override bool IsEdgeSource => false;
    }
}
