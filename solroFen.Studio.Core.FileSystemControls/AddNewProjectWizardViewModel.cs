using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.FileSystemControls;

/// <summary>
/// The view model for the <see cref="AddNewProjectWizardView"/>.
/// </summary>
internal class AddNewProjectWizardViewModel : WizardViewModel
{
    // Service to validate names and paths.
    private readonly IFileSystemValidator _fileSystemValidator;

    // Service to generate names for new projects.
    private readonly INameGenerator _nameGenerator;

    // The registry containing all registered project managers.
    private readonly IProjectRegistryInternal _registry;

    // The solution of the new projects.
    private readonly Solution _solution;

    // The page view model to create a new project.
    private readonly AddNewProjectPageViewModel _viewModel;

    // The page included into 'Pages'.
    private readonly Page _newPage;

    /// <summary>
    /// Gets the result of the new-project wizard, and the
    /// selected project manager that should be applied to this project.
    /// </summary>
    public ProjectCreationResult Result { get; private set; }

    /// <summary>
    /// Initializes an instance of the <see cref="AddNewProjectWizardViewModel"/> class.
    /// </summary>
    /// <param name="fileSystemValidator">Service to validate names and paths.</param>
    /// <param name="nameGenerator">Service to generate projet names.</param>
    /// <param name="registry">Gets the registered project managers.</param>
    /// <param name="solution">The solution of the new projects.</param>
    public AddNewProjectWizardViewModel(
        IFileSystemValidator fileSystemValidator,
        INameGenerator nameGenerator,
        IProjectRegistryInternal registry,
        Solution solution
    )
    {
        this._fileSystemValidator = fileSystemValidator;
        this._nameGenerator = nameGenerator;
        this._registry = registry;
        this._solution = solution;

        this._viewModel = new AddNewProjectPageViewModel(
            this._fileSystemValidator,
            this._nameGenerator,
            this._registry,
            this._solution
        );

        this._newPage = new AddNewProjectPage { DataContext = this._viewModel };

        // A weak event handler, so the page view model does not keep this wizard alive. Only
        // changes of SelectedProject rebuild the pages.
        PropertyChangedEventManager.AddHandler(
            this._viewModel,
            this.ViewModel_SelectedProjectChanged,
            nameof(this._viewModel.SelectedProject)
        );

        this.Pages.Add(this._newPage);
        // Adds the pages of a project manager already selected when the page view model was built.
        this.BuildProjectManagerPages();
    }

    private void ViewModel_SelectedProjectChanged(
        object sender,
        PropertyChangedEventArgs e
    ) => this.BuildProjectManagerPages();

    private void BuildProjectManagerPages()
    {
        // Rebuilds from scratch so pages of a previously selected manager never stay behind after
        // the selection changes.
        this.Pages.Clear();
        this.Pages.Add(this._newPage);

        // If a project manager is selected, get its
        // specific pages and add them to the wizard.
        IProjectManager projectManager = this._viewModel.SelectedProject?.Manager;
        if (projectManager is not null)
        {
            foreach (
                Page page in projectManager.CreateProjectWizardPages().OfType<Page>()
            )
            {
                // Pages from the manager get the wizard title so every step shows the same
                // heading.
                page.Title = Properties.Translations.AddNewProjectTitle;
                this.Pages.Add(page);
            }
        }

        // Take first page and correct button texts
        // over all pages of the wizard if not yet ready.
        this.CurrentIndex = 0;
        // With only the start page, that page is also the last one, so it must offer the create
        // text at once; otherwise the text stays empty until the last page is reached.
        this.ActionButtonText = this.Pages.Count == 1
            ? Properties.Translations.CreateAccessText
            : string.Empty;
    }

    /// <summary>
    /// Correct button texts over all pages of the wizard if not yet ready.
    /// </summary>
    /// <param name="oldPage">Old page to switch from.</param>
    /// <param name="newPage">New page to switch to.</param>
    protected override void OnCurrentPageChanged(Page oldPage, Page newPage)
    {
        base.OnCurrentPageChanged(oldPage, newPage);

        // The create text shows only on the last page, whatever number of manager pages was added.
        if (this.CurrentPage == this.Pages.Last())
        {
            this.ActionButtonText = Properties.Translations.CreateAccessText;
        }
        else
        {
            this.ActionButtonText = string.Empty;
        }
    }

    /// <summary>
    /// Called when the user clicked the finish button (done switching pages).
    /// </summary>
    public override void ExecuteAction()
    {
        // Without a selected project, Result stays null, which callers can take as nothing
        // created.
        if (this._viewModel.SelectedProject is null)
        {
            return;
        }

        // The name is trimmed so leading or trailing spaces never reach the created project.
        this.Result = new ProjectCreationResult
        {
            Name = this._viewModel.ProjectName.Trim(),
            Location = this._viewModel.Location,
            ProjectManager = this._viewModel.SelectedProject.Manager
        };
    }
}
