/*
 * Contract for checking project names, locations and directory names before anything is created;
 * the Is members return a plain yes or no, while the Validate members return a ValidationResult
 * and also take a title for each checked value.
 */
namespace solroFen.Studio.Core.Contract.FileSystem
{
	public interface IFileSystemValidator
	{
		bool IsValidProjectName(string name, string extension, string location);
		bool IsValidLocation(string location);
		bool IsValidDirectoryNameOrWhiteSpace(string directory);
		bool IsValidDirectoryCreationLocation(string location, string solutionName);
		ValidationResult ValidateProjectName(string projectName, string extension, string location);
		ValidationResult ValidateLocation(string location, string title);
		ValidationResult ValidateDirectoryCreationLocation(string location, string directory, string locationTitle, string directoryTitle);
		ValidationResult ValidateDirectoryCharacters(string directory, string title);
	}
}
