using solroFen.Studio.Core.Contract.Issues;

namespace solroFen.Studio.Core.Contract.ExtensionPoints;

/// <summary>
/// Interface implemented by extensions that contribute <see cref="solroFen.Studio.Core.Entities.Issues.IValidationRule"/> instances to a validation rule registry.
/// </summary>
public interface IValidationRuleContributor
{
    /// <summary>
    /// Contributes the extension's validation rules to the registry.
    /// </summary>
    void RegisterValidationRules(IValidationRuleRegistry registry);

    /// <summary>
    /// Removes the extension's validation rules from the registry.
    /// </summary>
    void UnregisterValidationRules(IValidationRuleRegistry registry);
}
