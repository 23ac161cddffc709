namespace solroFen.Studio.Mobile.Validation.Domain;

using System.Threading.Tasks;
using Core.Entities.Issues;
using Mobile.Entities;
using Properties;

/// <summary>
/// Diese Klasse definiert eine Validierungsregel, die sicherstellt, dass jedes
/// <see cref="MobileAttribute"/> in seiner Extensions property eine Referenz
/// auf ein MobileAttribute besitzt.
/// </summary>
internal class AttributeExtensionShouldHaveAttributeRule : ValidationRule<MobileAttribute>
{
    /// <summary>
    /// Ruft die eindeutige Kennung der Validierungsregel ab.
    /// </summary>
    /// <remarks>
    /// Diese Id sollte für jede Regel unterschiedlich sein und in einer die Regel beschreibenden Dokumentation
    /// vorkommen.
    /// </remarks>
    public override string Id => "MD0002";

    /// <summary>
    /// Ruft die Schwere für den Fall ab, dass die Validierung fehlschlägt.
    /// </summary>
    public override Severity Severity => Severity.LowestPriority;

    /// <summary>
    /// Ruft den Name der Property ab, der die Validierungsregel angewendet werden soll.
    /// </summary>
    public override string PropertyName => "DomainAttribute";

    /// <summary>
    /// Diese Methode prüft, ob für ein <see cref="MobileAttribute"/> das DomainAttribute gesetzt ist.
    /// Wenn DomainAttribute nicht gesetzt ist, wird ein Fehler gemeldet. Ansonsten wird das Objekt
    /// als gültig bestätigt.
    /// </summary>
    /// <param name="target">Das <see cref="MobileAttribute"/>-Objekt, der erweitert wird.</param>
    /// <param name="context">Der Kontext der Validierung, enthält zusätzliche Umgebungsinformationen, falls erforderlich.</param>
    /// <returns>Das <see cref="ValidationResult"/>-Objekt, das angibt, ob die Prüfung erfolgreich war oder fehlgeschlagen ist.</returns>
    protected override async Task<ValidationResult?> EvaluateAsync(MobileAttribute target, ValidationContext context)
    {
        // Yields once so the evaluation stays asynchronous even though the check is synchronous.
        await Task.Yield();
        // Reported at the lowest priority, so a missing DomainAttribute is only a hint. Any
        // non-null reference passes.
        if (target.DomainAttribute is null)
            return new ValidationResult
            {
                Message = string.Format(Translations.AttributeExtensionShouldHaveAttributeMessage, target.Name),
                PropertyMessage = Translations.AttributeExtensionShouldHaveAttributePropertyMessage,
            };

        return ValidationResult.ValidResult;
    }
}
