namespace solroFen.Studio.Mobile.Validation.Project;

using System;
using System.Threading.Tasks;
using Core.Contract.Internal.Services;
using Core.Entities.Issues;
using Core.Entities.SolutionItems;
using Mobile.Entities;
using Properties;

/// <summary>
/// Legt die Regel fest welche das vorhandensein des StartRouteReferenceProject in MobileProject-Objekt prüft.
/// </summary>
internal class ProjectNeedsStartRouteRule : ValidationRule<MobileProject>
{
    /// <summary>
    /// Used only by Action, so evaluation itself does not depend on the registry.
    /// </summary>
    private readonly IProjectRegistryInternal projectRegistry;


    /// <summary>
    /// Initialisiert eine neue Instanz der Klasse <see cref="ProjectNeedsStartRouteRule"/>.
    /// </summary>
    /// <param name="projectRegistry">Projekttregistrierungs Objekt.</param>
    public ProjectNeedsStartRouteRule(IProjectRegistryInternal projectRegistry)
    {
        this.projectRegistry = projectRegistry;
    }

    /// <summary>
    /// Gibt die Id der Regel zurück.
    /// </summary>
    public override string Id => "MP0001";

    /// <summary>
    /// Die Eigenschaft der Regel.
    /// </summary>
    public override string PropertyName => "StartRoute";

    /// <summary>
    /// Die Severity (Schwere) der Regel.
    /// </summary>
    public override Severity Severity => Severity.HighestPriority;

    /// <summary>
    /// Gibt die Aktion der Regel zurück.
    /// </summary>
    /// <value>Die Aktion der Regel.</value>
    public override Action<MobileProject>? Action =>
        target => projectRegistry.GetProjectPresenterForProject(target.Id)?
            .ShowProjectSettingsWindow(target);

    /// <summary>
    /// Betrachtbares vorhandensein des StartRouteReferenceProject in MobileProject-Objekt.
    /// </summary>
    /// <param name="target"> Für den Vergleich genutztes MobileProject-Objekt.</param>
    /// <param name="context"> Eigener vom System angefertigter Kontext.</param>
    /// <returns>ValidationResult oder ValidationResult.ValidResult, je nach dem ob Fehler gefunden wurden.</returns>
    protected override async Task<ValidationResult?> EvaluateAsync(MobileProject target, ValidationContext context)
    {
        // Yields once so the evaluation stays asynchronous even though the check is synchronous.
        await Task.Yield();
        // Only a missing start route is reported here; an incomplete route is left to the separate
        // workflow and action reference rules.
        if (target.StartRoute is null)
            return new ValidationResult
            {
                Message = string.Format(Translations.ProjectNeedsStartRouteMessage, target.Name),
                PropertyMessage = Translations.ProjectNeedsStartRoutePropertyMessage,
            };

        return ValidationResult.ValidResult;
    }
}
