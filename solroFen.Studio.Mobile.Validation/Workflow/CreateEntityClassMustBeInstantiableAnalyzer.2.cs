/*
 * Reports an error when a create-entity action is bound to a class whose external class cannot be
 * instantiated. Actions with no class, or whose class has no external class, pass. Otherwise the
 * IsInstantiable flag decides the outcome, and a failing result names the class and the action.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class CreateEntityClassMustBeInstantiableAnalyzer : Analyzer<CreateEntity>
{
    public override string Id => "MWF0024";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => nameof(CreateEntity.Class);

    protected override async Task<ValidationResult> EvaluateAsync(CreateEntity target, EntityCache context)
    {
        // Nothing is awaited; Task.Yield only defers the check to a continuation.
        await Task.Yield();

        // The null-conditional covers both a null Class and a null ExternalClass, so the
        // dereferences below are reached only when both are set.
        if (target.Class?.ExternalClass == null)
        {
            return ValidationResult.ValidResult;
        }

        if (!target.Class.ExternalClass.IsInstantiable)
        {
            // Message takes the class name and the action; PropertyMessage is a fixed translated
            // string.
            return new ValidationResult(nameof(Translations.Workflow))
            {
                Message = string.Format(
                    Translations.CreateEntityClassMustBeInstantiableMessage,
                        target.Class.Name,
                        target),
                PropertyMessage = Translations.CreateEntityClassMustBeInstantiablePropertyMessage
            };
        }

        return ValidationResult.ValidResult;
    }
}
