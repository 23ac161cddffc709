/*
 * Warns when a web project contains more than one .swf or .scp file asset with the same name.
 * Files are filtered by extension ignoring case, then grouped by exact name, and every name shared
 * by two or more files is listed in a single message.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using Translations = global::solroFen.Studio.Web.Validation.Properties.Translations;

namespace solroFen.Studio.Web.Validation.Project;

public class FilesOfProjectShouldHaveUniqueNameRule : ValidationRule<WebProject>
{
    public override string Id => "WP0003";

    public override Severity Severity => Severity.Warning;

    /// <summary>
    /// Empty because the problem belongs to the project as a whole, so no property message is
    /// produced.
    /// </summary>
    public override string PropertyName => string.Empty;

    protected override async Task<ValidationResult> EvaluateAsync(WebProject target, ValidationContext context)
    {
        await Task.Yield();
        // The extension test ignores case, but the grouping below compares names exactly, so
        // "A.swf" and "a.swf" are not duplicates.
        IEnumerable<FileAsset> swfFiles = target.AllItems.OfType<FileAsset>().
            Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase) 
            || f.Name.EndsWith(".scp", StringComparison.OrdinalIgnoreCase));

        if (!swfFiles.Any())
            return ValidationResult.ValidResult;

        // Example: assets "a.swf", "a.swf" and "b.scp" form groups of two and one, so only "a.swf"
        // is reported.
        var groupedByName = swfFiles.GroupBy(f => f.Name);

        List<string> duplicates = new();
        foreach (var group in groupedByName)
        {
            if (group.Count() > 1)
            {
                duplicates.Add(group.Key);
            }
        }

        if (duplicates.Count > 0)
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.FilesOfProjectShouldHaveUniqueNamesMessage, string.Join(", ", duplicates))
            };
        }

        return ValidationResult.ValidResult;
    }
}
