/*
 * Typed base for validation rules: the untyped members cast entities to T before calling the typed
 * action, fix and evaluation.
 */
using System.Diagnostics.CodeAnalysis;

namespace solroFen.Studio.Core.Entities.Issues;

public abstract class ValidationRule<T> : IValidationRule where T : Entity
{
    public abstract string Id { get; }
    public abstract Severity Severity { get; }
    public abstract string PropertyName { get; }

    protected abstract Task<ValidationResult> EvaluateAsync(T target, ValidationContext context);

    public virtual Action<T>? Action { get; }

    /// <summary>
    /// Null when the typed delegate is null, so callers can tell whether an action exists.
    /// </summary>
    Action<Entity>? IValidationRule.Action => Action is not null
        ? (Entity entity) =>
        {
            Action((T)entity);
        }
        : null;

    public virtual Action<T>? Fix { get; }

    Action<Entity>? IValidationRule.Fix => Fix is not null ? (Entity entity) =>
    {
        Fix((T)entity);
    } : null;


    /// <summary>
    /// Entities of other types count as valid without running the typed check.
    /// </summary>
    public async Task<ValidationResult> EvaluateAsync(Entity entity, ValidationContext context) => entity switch
        {
            T target =>  await EvaluateAsync(target, context),
            _ => ValidationResult.ValidResult
        };
}
