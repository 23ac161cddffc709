using System.IO;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.FileSystemControls;

/// <summary>
/// View model for the <see cref="AddNewProjectPage"/> used in the
/// <see cref="AddNewProjectWizardViewModel"/>. Holds <c>Location</c> and <c>Name</c> of project.
/// </summary>
internal class AddNewProjectPageViewModel : ProjectPageViewModelBase
{
    /// <summary>
    /// Kept only to name the solution in the subtitle; the new project is never added to it here.
    /// </summary>
    private readonly Solution _solution;

    /// <summary>
    /// Initializes an instance of the <see cref="AddNewProjectPageViewModel"/> class.
    /// </summary>
    /// <param name="fileSystemValidator">Service to validate names and paths.</param>
    /// <param name="nameGenerator">Service to generate projet names.</param>
    /// <param name="projectRegistry">Gets the registered project managers.</param>
    /// <param name="solution">The solution of the new project.</param>
    public AddNewProjectPageViewModel(
        IFileSystemValidator fileSystemValidator,
        INameGenerator nameGenerator,
        IProjectRegistryInternal projectRegistry,
        Solution solution
    )
        : base(
            fileSystemValidator,
            nameGenerator,
            projectRegistry
        )
    {
        // Path.GetDirectoryName returns null when the solution id has no directory part, so the
        // default location is the fallback then.
        this._solution = solution;

        // Prefer the directory of the solution, else the default location.
        this.Location = Path.GetDirectoryName(solution.Id)
            ?? this.GetDefaultProjectLocation();
    }

    /// <summary>
    /// Gets the localized subtitle.
    /// </summary>
    public string Subtitle =>
        string.Format(
            Properties.Translations.AddNewProjectSubtitle,
            _solution.Name
        );
}
