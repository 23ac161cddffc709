using System.Collections.Generic;
using System.Windows.Documents;
using solroFen.Studio.Core.WorkflowEditor;

namespace solroFen.Studio.Mobile.WorkflowEditor.Edges;

/// <summary>
/// Edge control of a data edge; its only adorner is the draggable endpoint handles.
/// </summary>
public class DataEdgeControl : EdgeControl
{
	protected override List<Adorner> CreateAdorners()
	{
		return [new DataEdgeAdorner(this)];
	}
}
