/*
 * Declares a control that only inherits MobileWorkflowItemChildControl, with an empty constructor
 * and no members of its own.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.WorkflowEditor.Base;

namespace solroFen.Studio.Mobile.WorkflowEditor.Grid
{
    /// <summary>
    /// Interaction logic for CellControl
    /// </summary>
    public class CellControl : MobileWorkflowItemChildControl
    {
        public CellControl ()
        {
        }
    }
}
