namespace solroFen.Studio.Mobile.Validation.Workflow;

using System.Threading.Tasks;
using Core.Entities.Issues;
using Mobile.Entities;
using Properties;

/// <summary>
/// Diese Klasse definiert eine Validierungsregel, die sicherstellt, dass jedes
/// <see cref="MobileWorkflowItem"/>-Objekt vom Typ <see cref="Setter"/> ein zugeordnetes
/// <see cref="MobileAttribute"/>-Objekt besitzt. Wenn ein <see cref="Setter"/> ohne Attribut gefunden wird,
/// wird eine Validierung fehlschlagen.
/// </summary>
internal class SettersMustHaveAttributeRule : ValidationRule<Setter>
{
    /// <summary>
    /// Ruft die eindeutige Kennung der Validierungsregel ab.
    /// </summary>
    /// <remarks>
    /// Diese Id sollte für jede Regel unterschiedlich sein und in einer die Regel beschreibenden Dokumentation
    /// vorkommen.
    /// </remarks>
    public override string Id => "MWF0007";

    /// <summary>
    /// Ruft die Schwere für den Fall ab, dass die Validierung fehlschlägt.
    /// </summary>
    public override Severity Severity => Severity.HighestPriority;

    /// <summary>
    /// Ruft den Name der Property ab, der die Validierungsregel angewendet werden soll.
    /// </summary>
    public override string PropertyName => "Attribute";


    /// <summary>
    /// Diese Methode prüft, ob ein <see cref="Setter"/>-Objekt ein zugeordnetes Attribut besitzt. Falls kein Attribut vorhanden ist, wird ein
    /// entsprechendes Validierungsergebnis erstellt. Andernfalls wird das Objekt als gültig bestätigt.
    /// </summary>
    /// <param name="target">Das <see cref="Setter"/>-Objekt, das auf die Existenz eines Attributs geprüft wird.</param>
    /// <param name="context">Der Kontext der Validierung, enthält zusätzliche Umgebungsinformationen, falls erforderlich.</param>
    /// <returns>Das <see cref="ValidationResult"/>-Objekt, das angibt, ob die Prüfung erfolgreich war oder fehlgeschlagen ist.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(Setter target, ValidationContext context)
    {
        // Task.Yield makes the method yield once before the check, so the rule never completes
        // synchronously even though it has no real asynchronous work.
        await Task.Yield();
        // Only a null Attribute fails; any assigned attribute passes without further checks on its
        // value or on AttributeValueAction.
        if (target.Attribute is null)
            return new ValidationResult
            {
                Message = string.Format(Translations.SetterMustHaveAttributeMessage, target, target.AttributeValueAction),

                PropertyMessage = string.Format(Translations.SetterMustHaveAttributePropertyMessage),
            };

        // The shared ValidResult instance signals success; returning it for every valid setter
        // avoids allocating a new result.
        return ValidationResult.ValidResult;
    }
}
