namespace solroFen.Studio.Mobile.Validation.Project;

using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Contract.Internal.Services;
using Core.Entities.Issues;
using Core.Entities.SolutionItems;
using Mobile.Entities;
using Properties;

/// <summary>
/// Represents a validation rule that ensures a project's start route contains a valid workflow reference.
/// </summary>
internal class StartRouteShouldHaveValidWorkflowReferenceRule : ValidationRule<MobileProject>
{
    private readonly IProjectRegistryInternal _registry;


    /// <summary>
    /// Initialisiert eine neue Instanz der Klasse <see cref="StartRouteShouldHaveValidWorkflowReferenceRule"/>.
    /// </summary>
    /// <param name="registry">Projektregistrierungsobjekt.</param>
    public StartRouteShouldHaveValidWorkflowReferenceRule(IProjectRegistryInternal registry)
    {
        _registry = registry;
    }

    /// <summary>
    /// Gibt die Id der Regel zurück.
    /// </summary>
    public override string Id => "MP0003";

    /// <summary>
    /// Gibt die Severity (Schwere) der Regel zurück.
    /// </summary>
    public override Severity Severity => Severity.HighestPriority;

    /// <summary>
    /// Die Eigenschaft der Regel.
    /// </summary>
    public override string PropertyName => "StartRoute";

    /// <summary>
    /// Gibt die Aktion der Regel zurück.
    /// </summary>
    /// <value>Die Aktion der Regel.</value>
    public override Action<MobileProject>? Action =>
        target => _registry.GetProjectPresenterForProject(target.Id)?
            .ShowProjectSettingsWindow(target);

    /// <summary>
    /// Validiert die StartRoute des Projekts, indem sie überprüft, ob die StartRoute einen gültigen WorkflowName enthält
    /// und diesem ein passendes Workflow-Dokument zugeordnet ist.
    /// </summary>
    /// <param name="target">Das zu validierende Projekt.</param>
    /// <returns>
    /// Gibt ein <see cref="ValidationResult"/> zurück, das den Status der Validierung beschreibt.
    /// Wenn die Bedingungen erfüllt sind, wird ein <see cref="ValidationResult.ValidResult"/> zurückgegeben.
    /// Ist ein Fehler aufgetreten, wird ein benutzerdefiniertes <see cref="ValidationResult"/> mit einer entsprechenden Fehlermeldung zurückgegeben.
    /// </returns>
    protected override async Task<ValidationResult?> EvaluateAsync(MobileProject target, ValidationContext context)
    {
        // Yields once so the evaluation stays asynchronous even though the lookup is synchronous.
        await Task.Yield();
        // A null route or workflow name passes here; a missing route is reported by the rule with
        // Id MP0001.
        if (target.StartRoute is null)
            return ValidationResult.ValidResult;

        if (target.StartRoute.WorkflowName is null)
            return ValidationResult.ValidResult;

        // Workflow names are compared case-sensitively against file names without extension, while
        // the .mwf extension match ignores case.
        if (target.AllItems.OfType<FileAsset>()
                .Where(f => f.Name.EndsWith(".mwf", System.StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault(f => f.NameWithoutExtension == target.StartRoute.WorkflowName) is null)
        {
            return new ValidationResult
            {
                Message =
                    string.Format(Translations.StartRouteWorkflowNameNotFoundMessage, target.StartRoute?.WorkflowName),
            };
        }

        return ValidationResult.ValidResult;
    }
}
