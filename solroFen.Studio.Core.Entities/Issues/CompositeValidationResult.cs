namespace solroFen.Studio.Core.Entities.Issues;

/// <summary>
/// Several results of one check taken together; valid only when all of them are.
/// </summary>
public record CompositeValidationResult : ValidationResult
{
    public CompositeValidationResult(IEnumerable<ValidationResult> results)
    {
        Results = results.ToArray();
        IsValid = Results.All(r => r.IsValid);
        Message = string.Join(Environment.NewLine, Results.Where(r => !r.IsValid).Select(r => r.Message));
    }

    public ValidationResult[] Results { get; }
}
