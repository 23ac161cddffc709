using System.IO;
using System.Windows.Forms;
using System.Windows.Input;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.FileSystemControls;

/// <summary>
/// View model for the <see cref="CreateProjectPage"/> used in the
/// <see cref="CreateProjectWizardViewModel"/>. Holds <c>Location</c> and
/// <c>Name</c> of project and execute the browse for folder command.
/// </summary>
public class CreateProjectPageViewModel : ProjectPageViewModelBase
{
    /// <summary>
    /// Gets the command to select the folder.
    /// </summary>
    public ICommand SelectFolderCommand { get; }

    /// <summary>
    /// Initializes an instance of the <see cref="CreateProjectPageViewModel"/> class.
    /// </summary>
    /// <param name="fileSystemValidator">Service to validate names and paths.</param>
    /// <param name="nameGenerator">Service to generate projet names.</param>
    /// <param name="projectRegistry">Gets the registered project managers.</param>
    public CreateProjectPageViewModel(
        IFileSystemValidator fileSystemValidator,
        INameGenerator nameGenerator,
        IProjectRegistryInternal projectRegistry
    )
        : base(
            fileSystemValidator,
            nameGenerator,
            projectRegistry
        )
    {
        // Opens a Windows Forms folder dialog from this WPF view model.
        this.SelectFolderCommand = new Command(
            this.OnSelectFolder
        );

        // Starts from the last saved location if it still exists, else from the default.
        this.Location = this.GetValidLocation();
    }

    /// <summary>
    /// Executed when the command 'SelectFolderCommand' is triggered.
    /// </summary>
    private void OnSelectFolder()
    {
        // Passing the current location lets the dialog open on it when it is valid and exists;
        // otherwise it opens on the last or default location.
        string validLocation = this.GetValidLocation(this.Location);
        using FolderBrowserDialog dialog = new FolderBrowserDialog
        {
            Description = Properties.Translations.SelectProjectLocation,
            SelectedPath = validLocation
        };

        if (dialog.ShowDialog() == DialogResult.OK)
        {
            // Only an OK result changes the location or the settings; cancelling leaves both as
            // they were.
            this.Location = dialog.SelectedPath;

            // Save new location.
            Properties.Settings.Default.LastNewSolutionLocation = this.Location;
            // Saved at once so the chosen folder becomes the start location of the next new
            // project or solution.
            Properties.Settings.Default.Save();
        }
    }

    /// <summary>
    /// Gets the last used valid directory for a new project or solution.
    /// </summary>
    /// <param name="location">Location to validate. Default = null.</param>
    /// <returns>If given location is not null and valid it is used, else
    /// the last-used valid location or finally default project location.</returns>
    private string GetValidLocation(string location = null)
    {
        // Always prefer the location passed as parameter.
        if (this._validator.IsValidLocation(location)
            && Directory.Exists(location))
        {
            // A null or invalid location, or a folder that does not exist, falls through to the
            // saved one.
            return location;
        }

        // Prefer the last opened / saved project or solution.
        string lastUsedLocation = Properties.Settings.Default.LastNewSolutionLocation;

        // Skips the saved location when it equals the one just rejected, so the same check is not
        // repeated.
        if (lastUsedLocation != location
            && this._validator.IsValidLocation(lastUsedLocation)
            && Directory.Exists(lastUsedLocation))
        {
            return lastUsedLocation;
        }

        // Take the default based on settings.
        return this.GetDefaultProjectLocation();
    }

    /// <summary>
    /// Validates the current location of the new project.
    /// </summary>
    /// <returns>Validation result wigh the state if the location and if not
    /// an error message indicating what the user has to change.</returns>
    protected override ValidationResult ValidateProjectLocation() =>
        this._validator.ValidateLocation(
            this.Location,
            Properties.Translations.SolutionLocation
        );
}
