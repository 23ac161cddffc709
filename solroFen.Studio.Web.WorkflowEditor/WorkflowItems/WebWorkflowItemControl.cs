/*
 * Adds a quick-create adorner to the base control's adorners, but only when the bound view model
 * is an IWorkflowItemViewModel marked as an edge source.
 */
using solroFen.Studio.Core.WorkflowEditor;
using System.Collections.Generic;
using System.Windows.Documents;
using solroFen.Studio.Web.WorkflowEditor.QuickCreate;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems;

public class WebWorkflowItemControl : SelectableWorkflowControl
{
    protected override List<Adorner> CreateAdorners()
    {
        var adorners = base.CreateAdorners();

        // If DataContext has any other type or is null, the base list is returned unchanged.
        if (DataContext is IWorkflowItemViewModel itemViewModel)
        {
            if (itemViewModel.IsEdgeSource)
            {
                adorners.Add(new QuickCreateAdorner(this));
            }
        }

        return adorners;
    }
}
