using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Wizard;

namespace solroFen.Studio.Core.FileSystemControls;

/// <summary>
/// Base of the wizard pages that name a new project: the project type, the name and the
/// location. The page is valid, and the wizard may go on, only while a type is selected and name
/// and location pass the file system validator; the messages reach the view through
/// <see cref="IDataErrorInfo"/>.
/// </summary>
public abstract class ProjectPageViewModelBase : ObservableObject, IValidatingWizardPage, IDataErrorInfo
{
    /// <summary>
    /// Service to validate names and paths.
    /// </summary>
    protected readonly IFileSystemValidator _validator;

    // Service to generate the proposed project name.
    private readonly INameGenerator _nameGenerator;

    private string _projectName = string.Empty;
    private string _location = string.Empty;
    private ProjectRegistryEntry _selectedProject;

    // Set once the user typed a name; until then the proposed name follows the location.
    private bool _isProjectNameChanged;

    /// <summary>
    /// Initializes an instance of the <see cref="ProjectPageViewModelBase"/> class.
    /// </summary>
    /// <param name="fileSystemValidator">Service to validate names and paths.</param>
    /// <param name="nameGenerator">Service to generate projet names.</param>
    /// <param name="projectRegistry">Gets the registered project managers.</param>
    protected ProjectPageViewModelBase(
        IFileSystemValidator fileSystemValidator,
        INameGenerator nameGenerator,
        IProjectRegistryInternal projectRegistry
    )
    {
        this._validator = fileSystemValidator;
        this._nameGenerator = nameGenerator;

        // The first registered project type is preselected.
        this.Projects = projectRegistry.GetAllProjects().ToList();
        this._selectedProject = this.Projects.FirstOrDefault();
    }

    /// <summary>
    /// Gets the registered project types to choose from.
    /// </summary>
    public IReadOnlyList<ProjectRegistryEntry> Projects { get; }

    /// <summary>
    /// Gets or sets the selected project type; null while none is registered.
    /// </summary>
    public ProjectRegistryEntry SelectedProject
    {
        get => this._selectedProject;
        set
        {
            // The project file's extension is part of the name check.
            if (this.SetProperty(ref this._selectedProject, value))
            {
                this.RaisePropertyChanged(nameof(this.IsValid));
            }
        }
    }

    /// <summary>
    /// Gets or sets the name of the new project.
    /// </summary>
    public string ProjectName
    {
        get => this._projectName;
        set
        {
            this._isProjectNameChanged = true;
            if (this.SetProperty(ref this._projectName, value))
            {
                this.RaisePropertyChanged(nameof(this.IsValid));
            }
        }
    }

    /// <summary>
    /// Gets or sets the directory the project is created in.
    /// </summary>
    public string Location
    {
        get => this._location;
        set
        {
            if (this.SetProperty(ref this._location, value))
            {
                // An untouched name is proposed anew, so it stays free in the new location.
                if (!this._isProjectNameChanged)
                {
                    this._projectName = this.GenerateProjectName();
                    this.RaisePropertyChanged(nameof(this.ProjectName));
                }

                this.RaisePropertyChanged(nameof(this.IsValid));
            }
        }
    }

    /// <summary>
    /// Gets a value indicating whether a project type is selected and name and location are valid.
    /// </summary>
    public virtual bool IsValid =>
        this.SelectedProject is not null
        && this.ValidateProjectName().IsValid
        && this.ValidateProjectLocation().IsValid;

    /// <summary>
    /// Gets the message of the first failing check; null while all pass.
    /// </summary>
    public string Error => (string)(this.ValidateProjectName().ErrorContent ?? this.ValidateProjectLocation().ErrorContent);

    /// <summary>
    /// Gets the message for the name or the location; null while it is valid.
    /// </summary>
    public virtual string this[string columnName] => columnName switch
    {
        nameof(this.ProjectName) => (string)this.ValidateProjectName().ErrorContent,
        nameof(this.Location) => (string)this.ValidateProjectLocation().ErrorContent,
        _ => null
    };

    /// <summary>
    /// Gets the default directory for new projects: "solroFen Studio\Projects" in the user's
    /// documents.
    /// </summary>
    protected string GetDefaultProjectLocation() =>
        Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
            "solroFen Studio",
            "Projects");

    /// <summary>
    /// Validates the name: not empty, no invalid characters, and no project of that name in the
    /// location yet.
    /// </summary>
    protected virtual ValidationResult ValidateProjectName() =>
        this._validator.ValidateProjectName(
            this.ProjectName,
            this.SelectedProject?.Manager.FileExtension ?? string.Empty,
            this.Location);

    /// <summary>
    /// Validates the current location of the new project.
    /// </summary>
    protected virtual ValidationResult ValidateProjectLocation() =>
        this._validator.ValidateLocation(
            this.Location,
            Properties.Translations.ProjectLocation);

    /// <summary>
    /// Proposes "Project1", "Project2", ... skipping the names of folders in the location.
    /// </summary>
    private string GenerateProjectName()
    {
        IEnumerable<string> takenNames = Directory.Exists(this.Location)
            ? Directory.GetDirectories(this.Location).Select(Path.GetFileName)
            : [];

        return this._nameGenerator.GenerateUniqueNameAlwaysUsingNumbers(
            Properties.Translations.DefaultProjectName,
            takenNames,
            StringComparer.OrdinalIgnoreCase);
    }
}
