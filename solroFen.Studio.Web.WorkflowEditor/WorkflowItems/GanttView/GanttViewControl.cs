/*
 * Gantt view control adding nothing to WebViewControl; its parameterless constructor is empty.
 */
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.GanttView
{
    public class GanttViewControl : WebViewControl
    {



        public GanttViewControl()
        {
        }




    }
}
