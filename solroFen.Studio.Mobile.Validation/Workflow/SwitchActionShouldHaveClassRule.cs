namespace solroFen.Studio.Mobile.Validation.Workflow;

using System.Threading.Tasks;
using Core.Entities.Issues;
using Mobile.Entities;
using Properties;

/// <summary>
/// Diese Klasse definiert eine Validierungsregel, die sicherstellt, dass jedes
/// <see cref="MobileWorkflowItem"/>-Objekt vom Typ <see cref="SwitchOnAttributeAction"/> eine zugeordnete
/// <see cref="MobileClass"/>-Objekt besitzt. Wenn ein <see cref="SwitchOnAttributeAction"/> ohne Klasse gefunden wird,
/// wird eine Validierung fehlschlagen.
/// </summary>
internal class SwitchActionShouldHaveClassRule : ValidationRule<SwitchOnAttributeAction>
{
    /// <summary>
    /// Ruft die eindeutige Kennung der Validierungsregel ab.
    /// </summary>
    /// <remarks>
    /// Diese Id sollte für jede Regel unterschiedlich sein und in einer die Regel beschreibenden Dokumentation
    /// vorkommen.
    /// </remarks>
    public override string Id => "MWF0016";

    /// <summary>
    /// Ruft die Schwere für den Fall ab, dass die Validierung fehlschlägt.
    /// </summary>
    public override Severity Severity => Severity.HighPriority;

    /// <summary>
    /// Ruft den Name der Property ab, der die Validierungsregel angewendet werden soll.
    /// </summary>
    public override string PropertyName => "Class";


    /// <summary>
    /// Diese Methode prüft, ob ein <see cref="SwitchOnAttributeAction"/>-Objekt eine zugeordnete Klasse besitzt. Falls keine Klasse vorhanden ist, wird ein
    /// entsprechendes Validierungsergebnis erstellt. Andernfalls wird das Objekt als gültig bestätigt.
    /// </summary>
    /// <param name="target">Das <see cref="SwitchOnAttributeAction"/>-Objekt, das auf die Existenz einer Klasse geprüft wird.</param>
    /// <param name="context">Der Kontext der Validierung, enthält zusätzliche Umgebungsinformationen, falls erforderlich.</param>
    /// <returns>Das <see cref="ValidationResult"/>-Objekt, das angibt, ob die Prüfung erfolgreich war oder fehlgeschlagen ist.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(SwitchOnAttributeAction target, ValidationContext context)
    {
        // Yields once so the evaluation stays asynchronous even though the check itself is
        // synchronous.
        await Task.Yield();

        // Only the class is checked here; the attribute of the same action is covered by the rule
        // with Id MWF0017, so an action missing both produces two separate findings.
        if (target.Class is null)
            return new ValidationResult
            {
                Message = string.Format(Translations.SwitchActionShouldHaveClassMessage, target.Name),

                PropertyMessage = string.Format(Translations.SwitchActionShouldHaveClassPropertyMessage),
            };

        // Any non-null class passes; the class is not compared with the attribute.
        return ValidationResult.ValidResult;
    }
}
