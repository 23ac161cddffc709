/*
 * Validates names and locations entered for projects and folders. Is… methods return a bool, and
 * Validate… methods return a ValidationResult with a translated message. Both forms share private
 * checks: emptiness (whitespace counts as empty), parsing as an absolute URI, forbidden
 * characters, and whether a project file or folder already exists. File names are checked against
 * the platform's invalid file-name characters, and paths against its invalid path characters plus
 * '?', '*' and '#'. Validate methods test in a fixed order and report only the first failure.
 */
using System.Globalization;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.FileStorage.Resources;

namespace solroFen.Studio.Core.FileStorage;

public class FileSystemValidator : IFileSystemValidator
{
   private readonly char[] _invalidFileNameChars;
   private readonly char[] _invalidPathChars;

   public FileSystemValidator()
   {
      _invalidFileNameChars = Path.GetInvalidFileNameChars();
      char[] wildCards = ['?', '*', '#'];
      // Unlike the export-directory analyzer, '<' and '>' are not added to this set.
      _invalidPathChars = [.. Path.GetInvalidPathChars().Union(wildCards)];
   }

   public bool IsValidProjectName(
      string? name,
      string extension,
      string? location)
   {
      // Emptiness is tested first, so name is non-null when passed to ProjectExists.
      return
          !IsEmpty(name) && !ProjectExists(name!, extension, location)
          && !HasInvalidFileCharacters(name);
   }

   public bool IsValidLocation(string? location)
   {
      // "C:\Projects" parses as an absolute file URI and passes, while a relative "Projects\A"
      // fails.
      return !IsEmpty(location) && !IsInvalidUri(location) && !HasInvalidDirectoryCharacters(location);
   }

   public bool IsValidDirectoryNameOrWhiteSpace(string directory)
   {
      // Null, empty and whitespace-only input all pass, since only forbidden characters are
      // checked.
      return !HasInvalidDirectoryCharacters(directory);
   }

   public bool IsValidDirectoryCreationLocation(
      string? location,
      string? directoryName)
   {
      if (string.IsNullOrEmpty(location)
         || !IsValidLocation(location)
         || string.IsNullOrEmpty(directoryName))
      {
         return false;
      }

      string fullPath = Path.Combine(location, directoryName);

      // Checking the combined path also applies the path-character rules to directoryName. An
      // already existing folder is rejected.
      return IsValidLocation(fullPath) && !Directory.Exists(fullPath);
   }

   public ValidationResult ValidateProjectName(
      string? projectName,
      string extension,
      string? location)
   {
      // Only null or empty is caught here, so a whitespace-only name passes this step.
      if (string.IsNullOrEmpty(projectName))
      {
         return new ValidationResult(false, Translations.ProjectNameMustNotBeEmpty);
      }

      // ProjectExists returns false for a null location, so the suppression only quiets the
      // compiler.
      if (ProjectExists(projectName, extension, location!))
      {
         return new ValidationResult(false, Translations.ProjectFileAlreadyExists);
      }

      if (HasInvalidFileCharacters(projectName) || HasInvalidDirectoryCharacters(projectName))
      {
         // Union lists a character found by both checks only once.
         string chars = string.Join(", ",
            GetInvalidFileCharacters(projectName).Union(
               GetInvalidDirectoryCharacters(projectName)));

         string message = string.Format(CultureInfo.CurrentCulture,
            Translations.ProjectNameMustNotContainSpecialCharacters, chars);

         return new ValidationResult(false, message);
      }

      return ValidationResult.ValidResult;
   }

   public ValidationResult ValidateLocation(string? location, string title)
   {
      if (IsEmpty(location))
      {
         return new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, Translations.LocationMustNotBeEmpty, title));
      }

      if (IsInvalidUri(location))
      {
         return new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, Translations.LocationMustBeAnUri, title));
      }

      if (HasInvalidDirectoryCharacters(location))
      {
         string chars = string.Join(", ",
            GetInvalidDirectoryCharacters(location));

         string message = string.Format(CultureInfo.CurrentCulture,
            Translations.LocationMustNotContainSpecialCharacters, title, chars);

         return new ValidationResult(false, message);
      }

      return ValidationResult.ValidResult;
   }

   public ValidationResult ValidateDirectoryCreationLocation(
      string? location,
      string? directory,
      string locationTitle,
      string directoryTitle)
   {
      if (IsEmpty(directory))
      {
         return new ValidationResult(false, Translations.FolderNameMustNotBeEmpty);
      }

      if (!IsValidLocation(location))
      {
         // ValidateLocation is rerun to produce the message for whichever check failed first.
         return ValidateLocation(location, locationTitle);
      }

      string fullPath = Path.Combine(location!, directory!);

      if (!IsValidLocation(fullPath))
      {
         // Reported under directoryTitle, so a bad character in the folder name is attributed to
         // the folder field.
         return ValidateLocation(fullPath, directoryTitle);
      }

      if (Directory.Exists(fullPath))
      {
         return new ValidationResult(false,
            string.Format(CultureInfo.CurrentCulture,
            Translations.FolderAlreadyExists, directory));
      }

      return ValidationResult.ValidResult;
   }

   public ValidationResult ValidateDirectoryCharacters(string? directory, string title)
   {
      // Null input and input without forbidden characters are valid.
      if (HasInvalidDirectoryCharacters(directory))
      {
         string chars = string.Join(", ",
            GetInvalidDirectoryCharacters(directory));

         string message = string.Format(CultureInfo.CurrentCulture,
            Translations.LocationMustNotContainSpecialCharacters, title, chars);

         return new ValidationResult(false, message);
      }

      return ValidationResult.ValidResult;
   }

   private bool HasInvalidFileCharacters(string? name)
   {
      return name is not null && name.IndexOfAny(_invalidFileNameChars) >= 0;
   }

   private bool HasInvalidDirectoryCharacters(string? path)
   {
      return path is not null && path.IndexOfAny(_invalidPathChars) >= 0;
   }

   private IEnumerable<char> GetInvalidFileCharacters(string? name)
   {
      return name?.Intersect(_invalidFileNameChars) ?? [];
   }

   private IEnumerable<char> GetInvalidDirectoryCharacters(string? name)
   {
      return name?.Intersect(_invalidPathChars) ?? [];
   }

   private static bool IsInvalidUri(string? path)
   {
      return !Uri.TryCreate(path, UriKind.Absolute, out _);
   }

   private static bool IsEmpty(string? path)
   {
      return string.IsNullOrWhiteSpace(path);
   }

   private static bool ProjectExists(string name, string extension, string? location)
   {
      if (location == null || name == null)
      {
         return false;
      }

      // Example: location "C:\Projects", name "Demo" and extension ".proj" check for
      // "C:\Projects\Demo\Demo.proj".
      return File.Exists(Path.Combine(location, name, name + extension));
   }
}
