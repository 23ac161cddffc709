/*
 * Turns an analyzer's ValidationResult into an error-list entry. It keeps the analyzer and the
 * checked entity, and copies the property name and both messages from the result.
 */
namespace solroFen.Studio.Core.Entities.Issues;

/// <summary>
/// A problem an analyzer found on an entity.
/// </summary>
public class ValidationIssue : Issue
{
    public ValidationIssue(IAnalyzer analyzer, IEntity target, ValidationResult result)
    {
        Analyzer = analyzer;
        Target = target;
        PropertyName = result.PropertyName;
        Message = result.Message;
        PropertyMessage = result.PropertyMessage;
    }

    public IAnalyzer Analyzer { get; }

    public IEntity Target { get; }

    public string? PropertyName { get; }

    public string PropertyMessage { get; }
}
