namespace solroFen.Studio.Mobile.Validation.Workflow;

using System.Threading.Tasks;
using Core.Entities.Issues;
using Mobile.Entities;
using Properties;

/// <summary>
/// Diese Klasse definiert eine Validierungsregel, die sicherstellt, dass jedes
/// <see cref="MobileWorkflowItem"/>-Objekt vom Typ <see cref="SwitchOnAttributeAction"/> ein zugeordnetes
/// <see cref="MobileAttribute"/>-Objekt besitzt. Wenn ein <see cref="SwitchOnAttributeAction"/> ohne Attribut gefunden wird,
/// wird eine Validierung fehlschlagen.
/// </summary>
internal class SwitchActionShouldHaveAttributeRule : ValidationRule<SwitchOnAttributeAction>
{
    /// <summary>
    /// Ruft die eindeutige Kennung der Validierungsregel ab.
    /// </summary>
    /// <remarks>
    /// Diese Id sollte für jede Regel unterschiedlich sein und in einer die Regel beschreibenden Dokumentation
    /// vorkommen.
    /// </remarks>
    public override string Id => "MWF0017";

    /// <summary>
    /// Ruft die Schwere für den Fall ab, dass die Validierung fehlschlägt.
    /// </summary>
    public override Severity Severity => Severity.HighPriority;

    /// <summary>
    /// Ruft den Name der Property ab, der die Validierungsregel angewendet werden soll.
    /// </summary>
    public override string PropertyName => "Attribute";


    /// <summary>
    /// Diese Methode prüft, ob ein <see cref="SwitchOnAttributeAction"/>-Objekt ein zugeordnetes Attribut besitzt. Falls kein Attribut vorhanden ist, wird ein
    /// entsprechendes Validierungsergebnis erstellt. Andernfalls wird das Objekt als gültig bestätigt.
    /// </summary>
    /// <param name="target">Das <see cref="SwitchOnAttributeAction"/>-Objekt, das auf die Existenz eines Attributs geprüft wird.</param>
    /// <param name="context">Der Kontext der Validierung, enthält zusätzliche Umgebungsinformationen, falls erforderlich.</param>
    /// <returns>Das <see cref="ValidationResult"/>-Objekt, das angibt, ob die Prüfung erfolgreich war oder fehlgeschlagen ist.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(SwitchOnAttributeAction target, ValidationContext context)
    {
        // Yields once so the evaluation stays asynchronous even though the check itself is
        // synchronous.
        await Task.Yield();

        // This rule covers only the attribute; a missing class on the same action is reported
        // separately by the rule with Id MWF0016, so one action can raise both findings.
        if (target.Attribute is null)
            return new ValidationResult
            {
                Message = string.Format(Translations.SwitchActionShouldHaveAttributeMessage, target.Name),

                PropertyMessage = string.Format(Translations.SwitchActionShouldHaveAttributePropertyMessage),
            };

        // A switch action with any attribute passes, regardless of whether the attribute belongs
        // to its class.
        return ValidationResult.ValidResult;
    }
}
