namespace solroFen.Studio.Mobile.Validation.Project;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Entities.Issues;
using Core.Entities.SolutionItems;
using Mobile.Entities;
using Properties;

/// <summary>
/// Validierungsregel, die überprüft, ob alle Dateien eines MobileProjects eindeutige Namen haben.
/// </summary>
/// <inheritdoc />
public class FilesOfProjectShouldHaveUniqueNameRule : ValidationRule<MobileProject>
{
    /// <inheritdoc />
    public override string Id => "MP0002";

    /// <inheritdoc />
    public override Severity Severity => Severity.HighPriority;

    /// <summary>
    /// Gibt den Namen der Eigenschaft zurück, auf die die Regel angewendet wird.
    /// In diesem Fall ist keine Property notwendig.
    /// </summary>
    public override string PropertyName => string.Empty;

    /// <summary>
    /// Prüft, ob alle Workflow-Dateien innerhalb eines MobileProjects eindeutige Namen haben.
    /// </summary>
    /// <param name="target">Das zu validierende MobileProject.</param>
    /// <param name="context">Der Validierungskontext.</param>
    /// <returns>
    /// Ein <see cref="ValidationResult"/>, das angibt, ob das MobileProject gültig ist oder nicht.
    /// </returns>
    protected override async Task<ValidationResult?> EvaluateAsync(MobileProject target, ValidationContext context)
    {
        // Yields once so the evaluation stays asynchronous even though the grouping is
        // synchronous.
        await Task.Yield();

        // Only files ending in .mwf are considered, with case ignored for the extension.
        var files = target.AllItems
            .OfType<FileAsset>()
            .Where(f => f.Name.EndsWith(".mwf", System.StringComparison.OrdinalIgnoreCase));

        if (!files.Any())
            return ValidationResult.ValidResult;

        // Grouping uses the default case-sensitive string comparison on the full name, so names
        // differing only in case, such as A.mwf and a.MWF, are not reported as duplicates.
        var groupedByName = files.GroupBy(f => f.Name);

        List<string> duplicateNames = [];
        foreach (var group in groupedByName)
        {
            if (group.Count() > 1)
            {
                duplicateNames.Add(group.Key);
            }
        }

        // All duplicate names are collected into one finding; for example, two a.mwf and three
        // b.mwf give the message text "a.mwf, b.mwf".
        if (duplicateNames.Count > 0)
        {
            return new ValidationResult
            {
                Message =
                    string.Format(Translations.FilesOfProjectShouldHaveUniqueNamesMessage, string.Join(", ", duplicateNames)),
            };
        }

        return ValidationResult.ValidResult;
    }
}
