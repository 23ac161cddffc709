/*
 * Warns when an item in a mobile root workflow has more than one outgoing control edge. Outgoing
 * edges are the ControlEdge items in the item's workflow whose start item is this item. Items
 * under any other root are always valid.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

/// <summary>
/// An analyzer that checks if a workflow item has no more than one outgoing edge.
/// </summary>
internal class WorkflowItemShouldHaveOnlyOneOutgoingEdgeAnalyzer : Analyzer<WorkflowItem>
{
  /// <inheritdoc/>
  public override string Id => "MWF0001";

  /// <inheritdoc/>
  public override Severity Severity => Severity.Warning;

  /// <inheritdoc/>
  public override string PropertyName => string.Empty;

  /// <inheritdoc/>
  protected override async Task<ValidationResult> EvaluateAsync(WorkflowItem target, EntityCache context)
  {
    await Task.Yield();

    // Items whose root is not a mobile root workflow item are outside this rule.
    if (target.Root is not MobileRootWorkflowItem)
    {
      return ValidationResult.ValidResult;
    }

    // Only ControlEdge items are counted. For example, two edges starting at the target give
    // edgeCount 2, which produces a warning naming the target and the count 2.
    int edgeCount = target.Workflow.Items.OfType<ControlEdge>().Where(
        t => t.StartItem == target).Count();
    if (edgeCount > 1)
    {
      return new ValidationResult(string.Empty)
      {
        Message = string.Format(
          Translations.WorkflowItemShouldHaveOnlyOneOutgoingEdgeMessage,
          target,
          edgeCount),
      };
    }

    return ValidationResult.ValidResult;
  }
}
