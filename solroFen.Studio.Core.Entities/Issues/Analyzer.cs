namespace solroFen.Studio.Core.Entities.Issues;

/// <summary>
/// Base for analyzers that only judge items of type T; other items pass as valid.
/// </summary>
public abstract class Analyzer<T> : IAnalyzer where T : class
{
    public abstract string Id { get; }
    public abstract Severity Severity { get; }
    public virtual string PropertyName => string.Empty;

    protected abstract Task<ValidationResult> EvaluateAsync(T target, EntityCache context);

    public virtual Action<T>? Action { get; }

    /// <summary>
    /// Wraps the typed action for the untyped interface; null when the analyzer offers no action.
    /// </summary>
    Action<IEntity>? IAnalyzer.Action => Action is not null
        ? (IEntity entity) => Action((T)entity)
        : null;

    public virtual Action<T>? Fix { get; }

    Action<IEntity>? IAnalyzer.Fix => Fix is not null
        ? (IEntity entity) => Fix((T)entity)
        : null;

    /// <summary>
    /// Items that are not T get ValidResult without calling the typed overload.
    /// </summary>
    public async Task<ValidationResult> EvaluateAsync(IEntity entity, EntityCache context) => entity switch
    {
        T target => await EvaluateAsync(target, context),
        _ => ValidationResult.ValidResult
    };
}
