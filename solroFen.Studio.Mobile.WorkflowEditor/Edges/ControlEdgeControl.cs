/*
 * Edge control whose only adorner is a ControlEdgeAdorner built on itself, which gives it
 * draggable start and end handles.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using solroFen.Studio.Core.WorkflowEditor;

namespace solroFen.Studio.Mobile.WorkflowEditor.Edges;

public class ControlEdgeControl : EdgeControl
{
	protected override List<Adorner> CreateAdorners()
	{
		List<Adorner> result = new List<Adorner>();
		result.Add(new ControlEdgeAdorner(this));
		return result;
	}
}
