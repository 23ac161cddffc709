/*
 * Skeleton view adding only its own designer icon to the base.
 */
namespace solroFen.Studio.Web.Entities;

public class SchedulerView : SkeletonView
{
  public SchedulerView(Core.Entities.Workflow.Workflow workflow)
    : base(workflow)
  { }

  public override string Icon => "SchedulerIcon";
}
