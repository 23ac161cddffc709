/*
 * Another skeleton view; it differs from its siblings only by icon.
 */
namespace solroFen.Studio.Web.Entities;

public class TimelineView : SkeletonView
{
  public TimelineView(Core.Entities.Workflow.Workflow workflow)
    : base(workflow)
  { }

  public override string Icon => "TimelineIcon";
}
