/*
 * Reports a warning when a project's export directory contains a character the platform rejects in
 * paths, or one of five wildcard-like characters. The message lists each offending character. The
 * character set is built once per analyzer. Evaluation first checks whether any such character is
 * present, and only then collects the distinct matches for the message.
 */
using System.IO;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage.Resources;

namespace solroFen.Studio.Core.FileStorage;

internal class ExportDirectoryMustNotContainSpecialCharactersAnalyzer
   : Analyzer<Project>
{
   private readonly char[] _invalidPathChars;

   public override string Id => "STD0004";

   public override string PropertyName => nameof(Project.ExportDirectory);

   public override Severity Severity => Severity.Warning;

   public ExportDirectoryMustNotContainSpecialCharactersAnalyzer()
   {
      char[] wildCards = ['?', '*', '#', '<', '>'];
      // Union drops duplicates, so a character that is in both sets is stored once.
      _invalidPathChars = [.. Path.GetInvalidPathChars().Union(wildCards)];
   }

   protected override async Task<ValidationResult> EvaluateAsync(Project target, EntityCache context)
   {
      // Returns control to the caller asynchronously before the check runs; the check itself is
      // synchronous.
      await Task.Yield();

      if (HasInvalidDirectoryCharacters(target.ExportDirectory))
      {
         // Intersect yields each offending character once, in order of first appearance. For
         // example, "out?/a?*" produces "?, *".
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
      return path.IndexOfAny(_invalidPathChars) >= 0;
   }

   private IEnumerable<char> GetInvalidDirectoryCharacters(string name)
   {
      return name.Intersect(_invalidPathChars);
   }
}
