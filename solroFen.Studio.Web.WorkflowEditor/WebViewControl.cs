/*
 * Workflow canvas control that keeps every base adorner and adds a quick-create adorner when its
 * bound item can be the source of an edge.
 */
using System.Windows.Documents;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Web.WorkflowEditor.QuickCreate;

namespace solroFen.Studio.Web.WorkflowEditor;

public class WebViewControl : SelectableWorkflowControl
{
    protected override List<Adorner> CreateAdorners()
    {
        var adorners = base.CreateAdorners();

        // A DataContext of any other type, or with IsEdgeSource false, gets only the base
        // adorners.
        if (DataContext is IWorkflowItemViewModel { IsEdgeSource: true })
        {
            adorners.Add(new QuickCreateAdorner(this));
        }

        return adorners;
    }
}
