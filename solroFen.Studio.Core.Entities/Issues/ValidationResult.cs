namespace solroFen.Studio.Core.Entities.Issues;

/// <summary>
/// The outcome of one analyzer run on one entity: valid, or a problem with its messages.
/// </summary>
public record ValidationResult
{
    /// <summary>
    /// The shared valid result; use "with { Target = ... }" to name the checked entity.
    /// </summary>
    public static ValidationResult ValidResult { get; } = new() { IsValid = true };

    public ValidationResult()
    {
    }

    /// <summary>
    /// A problem found on the named property (null or empty when it concerns the whole entity).
    /// </summary>
    public ValidationResult(string? propertyName)
    {
        PropertyName = propertyName;
    }

    public bool IsValid { get; init; }

    public string? PropertyName { get; init; }

    /// <summary>
    /// The text shown in the error list.
    /// </summary>
    public string Message { get; init; } = string.Empty;

    /// <summary>
    /// The text shown beside the property in the property explorer.
    /// </summary>
    public string PropertyMessage { get; set; } = string.Empty;

    /// <summary>
    /// The entity the result is about, when the analyzer names one.
    /// </summary>
    public object? Target { get; init; }
}
