using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.FileSystemControls;

/// <summary>
/// View model for the <see cref="ImportProjectPage"/>: besides type, name and location of the new
/// solution (as on the <see cref="CreateProjectPage"/>) it holds the folder of the project to
/// import from.
/// </summary>
public class ImportProjectPageViewModel : CreateProjectPageViewModel
{
    private string _sourceFolder = string.Empty;

    /// <summary>
    /// Gets the command to select the source folder.
    /// </summary>
    public ICommand SelectSourceFolderCommand { get; }

    /// <summary>
    /// Initializes an instance of the <see cref="ImportProjectPageViewModel"/> class.
    /// </summary>
    /// <param name="fileSystemValidator">Service to validate names and paths.</param>
    /// <param name="nameGenerator">Service to generate projet names.</param>
    /// <param name="projectRegistry">Gets the registered project managers.</param>
    public ImportProjectPageViewModel(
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
        this.SelectSourceFolderCommand = new Command(this.OnSelectSourceFolder);
    }

    /// <summary>
    /// Gets or sets the folder of the project to import.
    /// </summary>
    public string SourceFolder
    {
        get => this._sourceFolder;
        set
        {
            if (this.SetProperty(ref this._sourceFolder, value))
            {
                this.RaisePropertyChanged(nameof(this.IsValid));
            }
        }
    }

    /// <summary>
    /// Valid when the page of the new solution is, and the source folder exists.
    /// </summary>
    public override bool IsValid => base.IsValid && this.ValidateSourceFolder().IsValid;

    public override string this[string columnName] =>
        columnName == nameof(this.SourceFolder)
            ? (string)this.ValidateSourceFolder().ErrorContent
            : base[columnName];

    /// <summary>
    /// Offers the last imported folder again if it still exists; the check runs off the calling
    /// thread, as the folder may lie on a slow network share.
    /// </summary>
    public async Task InitializeAsync()
    {
        string lastSourceFolder = Properties.Settings.Default.LastImportSourceFolder;

        if (!string.IsNullOrEmpty(lastSourceFolder)
            && await Task.Run(() => Directory.Exists(lastSourceFolder)))
        {
            this.SourceFolder = lastSourceFolder;
        }
    }

    private void OnSelectSourceFolder()
    {
        using FolderBrowserDialog dialog = new FolderBrowserDialog
        {
            Description = Properties.Translations.SelectSourceFolder,
            SelectedPath = this.SourceFolder
        };

        if (dialog.ShowDialog() == DialogResult.OK)
        {
            this.SourceFolder = dialog.SelectedPath;

            // Saved at once so the next import starts from this folder.
            Properties.Settings.Default.LastImportSourceFolder = this.SourceFolder;
            Properties.Settings.Default.Save();
        }
    }

    private ValidationResult ValidateSourceFolder()
    {
        ValidationResult result = this._validator.ValidateLocation(this.SourceFolder, Properties.Translations.SourceFolder);

        if (result.IsValid && !Directory.Exists(this.SourceFolder))
        {
            return new ValidationResult(false, string.Format(Properties.Translations.SourceFolderNotFound, this.SourceFolder));
        }

        return result;
    }
}
