/*
 * Edge control whose adorner list holds one WebEdgeAdorner on itself, giving the edge draggable
 * endpoint thumbs.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using solroFen.Studio.Core.WorkflowEditor;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Edge;

public class WebEdgeControl : EdgeControl
{
    protected override List<Adorner> CreateAdorners()
    {
        List<Adorner> adorners =
        [
            new WebEdgeAdorner(this)
        ];

        return adorners;
    }
}
