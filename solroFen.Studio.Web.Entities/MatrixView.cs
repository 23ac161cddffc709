/*
 * A SkeletonView that only supplies the matrix icon; all other behaviour is inherited.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities;

public class MatrixView : SkeletonView
{
  public MatrixView(Core.Entities.Workflow.Workflow workflow)
    : base(workflow)
  { }

  public override string Icon => "MatrixIcon";
}
