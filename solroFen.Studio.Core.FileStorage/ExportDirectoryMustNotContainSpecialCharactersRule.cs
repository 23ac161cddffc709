/*
 * Checks a project's export directory against the platform's invalid path characters plus a fixed
 * extra set, reporting a warning that names each offending character. The constructor builds the
 * combined set once, and each evaluation scans the directory with it, collecting the matching
 * characters only after a match is found.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage.Resources;

namespace solroFen.Studio.Core.FileStorage;

/// <summary>
///     Validates whether the <see cref="Project.ExportDirectory" /> does not contain special characters.
/// </summary>
internal class ExportDirectoryMustNotContainSpecialCharactersRule : ValidationRule<Project>
{
    /// <summary>
    ///     Gets a string literal identifying this rule.
    /// </summary>
    public override string Id => "STD0004";

    /// <inheritdoc />
    public override string PropertyName => nameof(Project.ExportDirectory);
    
    /// <inheritdoc />
    public override Severity Severity => Severity.Warning;

    private readonly char[] _invalidPathChars;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExportDirectoryMustNotContainSpecialCharactersRule"/> class.
    /// </summary>
    public ExportDirectoryMustNotContainSpecialCharactersRule()
    {
        char[] invalidFilter = { '?', '*', '#', '<', '>' };

        // Union drops duplicates, so a character that appears in both sources is stored once.
        _invalidPathChars = Path.GetInvalidPathChars()
            .Union(invalidFilter).ToArray();
    }
    
    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(Project target, ValidationContext context)
    {
        // Yielding makes the rest of the check run as a continuation instead of finishing
        // synchronously before the caller regains control.
        await Task.Yield();

        if (HasInvalidDirectoryCharacters(target.ExportDirectory))
        {
            // Intersect keeps each offending character once, in order of first appearance, so
            // "a?b*?" gives "?, *".
            string invalidChars = string.Join(", ", GetInvalidDirectoryCharacters(target.ExportDirectory));

            return new ValidationResult(string.Empty)
            {
                Message = string.Format(Translations.ExportDirectoryMustNotContainSpecialCharactersMessage, invalidChars)
            };
        }

        return ValidationResult.ValidResult;
    }

    private bool HasInvalidDirectoryCharacters(string path)
    {
        // IndexOfAny returns -1 when nothing matches, so any non-negative index means at least one
        // invalid character.
        return path.IndexOfAny(_invalidPathChars) >= 0;
    }

    private IEnumerable<char> GetInvalidDirectoryCharacters(string name)
    {
        return name.Intersect(_invalidPathChars);
    }
}
