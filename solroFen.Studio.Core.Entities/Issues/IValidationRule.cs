/*
 * Rule that checks an entity asynchronously, reporting severity and the affected property, with
 * optional action and fix delegates.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Entities.Issues;

public interface IValidationRule
{
    string Id { get; }

    Severity Severity { get; }

    string PropertyName { get; }

    Action<Entity>? Action { get; }
    Action<Entity>? Fix { get; }

    Task<ValidationResult> EvaluateAsync(Entity entity, ValidationContext context);
}
