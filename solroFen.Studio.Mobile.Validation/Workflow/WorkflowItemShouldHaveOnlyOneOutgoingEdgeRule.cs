namespace solroFen.Studio.Mobile.Validation.Workflow;

using System.Linq;
using System.Threading.Tasks;
using Core.Entities.Issues;
using Core.Entities.Workflow;
using Mobile.Entities;
using Properties;

/// <summary>
/// Dieser Validator stellt sicher, dass ein WorkflowItem nur eine ausgehende Kante besitzt.
/// </summary>
/// <inheritdoc />
internal class WorkflowItemShouldHaveOnlyOneOutgoingEdgeRule : ValidationRule<WorkflowItem>
{
    /// <summary>
    /// Ruft die eindeutige Kennung der Validierungsregel ab.
    /// </summary>
    /// <remarks>
    /// Diese Id sollte für jede Regel unterschiedlich sein und in einer die Regel beschreibenden Dokumentation
    /// vorkommen.
    /// </remarks>
    public override string Id => "MWF0001";

    /// <summary>
    /// Ruft den Schweregrad um die Prüfung durchzuführen ab.
    /// </summary>
    public override Severity Severity => Severity.HighPriority;

    /// <summary>
    /// Ruft den Name der Property ab, der die Validierungsregel angewendet werden soll.
    /// </summary>
    public override string PropertyName => string.Empty;

    /// <summary>
    /// Diese prüft für WorkflowItems eines mobilen Workflows, wie viele ausgehende Kanten vorhanden sind.
    /// Sind es mehr als eine, gibt sie ValidationResult mit Fehlerinformationen zurück.
    /// Andernfalls gibt sie ValidationResult.ValidResult zurück.
    /// </summary>
    /// <param name="target">das WorkflowItem</param>
    /// <param name="context">Der Validierungskontext um beispielsweise Cachings zu verwenden.</param>
    /// <returns>das ValidationResult Objekt mit Fehlerinformationen oder ValidationResult.ValidResult, wenn der Eintrag gültig ist.</returns>
    protected override async Task<ValidationResult?> EvaluateAsync(WorkflowItem target, ValidationContext context)
    {
        // Yields once so the evaluation stays asynchronous even though the counting is
        // synchronous.
        await Task.Yield();

        // Items outside a mobile root are accepted unchecked, so the rule only applies to mobile
        // workflows.
        if (target.Root is not MobileRootWorkflowItem)
            return ValidationResult.ValidResult;

        // Edges are counted by scanning all workflow items for control edges that start at the
        // target, so the cost grows with the size of the workflow for every checked item.
        var outgoingEdgeCount = target.Workflow.Items.OfType<ControlEdge>()
            .Where(t => t.StartItem == target)
            .Count();

        // Zero or one outgoing edge is valid; for example, three edges starting at one item yield
        // a single finding that reports the count 3.
        if (outgoingEdgeCount > 1)
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.WorkflowItemShouldHaveOnlyOneOutgoingEdgeMessage, target,
                    outgoingEdgeCount),
            };
        }

        return ValidationResult.ValidResult;
    }
}
