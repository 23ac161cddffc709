using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.SchedulerView
{
    /// <summary>
    /// The code behind class of the <see cref="SchedulerViewControl"/> UserControl.
    /// </summary>
    public class SchedulerViewControl : WebViewControl
    {
    }
}
