/*
 * A SkeletonView that only supplies the Kanban icon; all other behaviour is inherited.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities;

public class KanbanView : SkeletonView
{
  public KanbanView(Core.Entities.Workflow.Workflow workflow)
    : base(workflow)
  { }

  public override string Icon => "KanbanIcon";
}
