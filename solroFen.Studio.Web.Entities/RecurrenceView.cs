/*
 * Skeleton view that adds only its designer icon; its size comes from SkeletonView.
 */
namespace solroFen.Studio.Web.Entities;

public class RecurrenceView : SkeletonView
{
  public RecurrenceView(Core.Entities.Workflow.Workflow workflow)
    : base(workflow)
  { }

  public override string Icon => "RecurrenceIcon";
}
