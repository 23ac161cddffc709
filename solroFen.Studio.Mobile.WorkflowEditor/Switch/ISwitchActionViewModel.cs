using System.Collections.ObjectModel;
using solroFen.Studio.Mobile.WorkflowEditor.Base;

namespace solroFen.Studio.Mobile.WorkflowEditor.Switch
{
    /// <summary>
    /// A step that branches into cases, each case leading on through a control edge.
    /// </summary>
    public interface ISwitchActionViewModel : IMobileRootWorkflowItemViewModel
    {
        ObservableCollection<CaseViewModel> Cases { get; }
    }
}
