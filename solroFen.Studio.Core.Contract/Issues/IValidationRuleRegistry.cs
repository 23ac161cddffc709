using solroFen.Studio.Core.Entities.Issues;

namespace solroFen.Studio.Core.Contract.Issues;

/// <summary>
/// Registry that accepts contributed validation rules.
/// </summary>
public interface IValidationRuleRegistry
{
    /// <summary>
    /// Registers a validation rule.
    /// </summary>
    void RegisterValidationRule(IValidationRule rule);

    /// <summary>
    /// Removes a contributed rule by id.
    /// </summary>
    void UnregisterValidationRule(string id);
}
