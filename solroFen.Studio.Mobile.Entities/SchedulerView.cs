using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents a mobile view that shows the time of day, date, as well as a time span with a daily startpoint.
/// </summary>
public class SchedulerView : MobileView
{
    public SchedulerView(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        // Default designer size is 250 by 150, the same as TextView and TreeView.
        Size = new Size(250, 150);
    }

    public override string Icon => "SchedulerIcon";
}
