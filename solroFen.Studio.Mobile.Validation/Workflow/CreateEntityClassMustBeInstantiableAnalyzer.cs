/*
 * Raises error MWF0024 when a create-entity action targets an abstract class, naming that class in
 * the message.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class CreateEntityClassMustBeInstantiableAnalyzer : Analyzer<CreateEntityAction>
{
    public override string Id => "MWF0024";
    public override Severity Severity => Severity.Error;

    protected override async Task<ValidationResult> EvaluateAsync(CreateEntityAction target, EntityCache context)
    {
        await Task.Yield();

        // When no class is selected there is nothing to instantiate, so the action passes.
        if (target.Class == null)
            return ValidationResult.ValidResult;

        if (target.Class.IsAbstract)
        {
            // The cast to DomainClass supplies Name for the message; it throws if Class is of
            // another type.
            return new ValidationResult(Id)
            {
                Message =  string.Format(Translations.ClassNotInstantiableMessage, ((DomainClass)target.Class).Name),
                PropertyMessage = Translations.ClassNotInstantiablePropertyMessage
            };
        }
        return ValidationResult.ValidResult;
    }
}
