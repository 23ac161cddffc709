using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Shell.Wizards;

namespace solroFen.Studio.Core.FileSystemControls;

/// <summary>
/// The view model for the <see cref="CreateProjectWizardView"/>.
/// </summary>
public class CreateProjectWizardViewModel : WizardViewModel
{
    // Service to validate names and paths.
    private readonly IFileSystemValidator _fileSystemValidator;

    // Service to generate names for new projects.
    private readonly INameGenerator _nameGenerator;

    // The registry containing all registered project managers.
    private readonly IProjectRegistryInternal _projectRegistry;

    // The page view model to create a new project.
    private readonly CreateProjectPageViewModel _startPage;

    // The webservice page view model to create a new project.
    private readonly WebservicePageViewModel _webservicePage;

    /// <summary>
    /// Gets the result of the create-project wizard, and the
    /// selected project manager that should be applied to this project.
    /// </summary>
    public ProjectCreationResult Result { get; private set; }

    /// <summary>
    /// Creates an instance of the <see cref="CreateProjectWizardViewModel"/> class.
    /// </summary>
    /// <param name="fileSystemValidator">Service to validate names and paths.</param>
    /// <param name="nameGenerator">Service to generate projet names.</param>
    /// <param name="registry">Gets the registered project managers.</param>
    public CreateProjectWizardViewModel(
        IFileSystemValidator fileSystemValidator,
        INameGenerator nameGenerator,
        IProjectRegistryInternal registry
    )
    {
        this._fileSystemValidator = fileSystemValidator;
        this._nameGenerator = nameGenerator;
        this._projectRegistry = registry;

        this._startPage = new CreateProjectPageViewModel(
            this._fileSystemValidator,
            this._nameGenerator,
            this._projectRegistry
        );

        CreateProjectPage startupPage = new CreateProjectPage
        {
            DataContext = this._startPage
        };

        // The start page is index 0 and the web service page index 1; both later Skip(2) calls
        // rely on this order.
        this.Pages.Add(startupPage);

        this._webservicePage = new WebservicePageViewModel(
            Properties.Translations.CreateProjectTitle
        );

        WebservicePage webservicePage = new WebservicePage
        {
            DataContext = this._webservicePage
        };

        this.Pages.Add(webservicePage);
        // Makes the start page current so navigation starts there and the page-change logic runs
        // for it.
        this.GoToPage(startupPage);
    }

    /// <summary>
    /// Corret project manager pages.
    /// </summary>
    /// <param name="oldPage">Old page to switch from.</param>
    /// <param name="newPage">New page to switch to.</param>
    protected override void OnCurrentPageChanged(Page oldPage, Page newPage)
    {
        base.OnCurrentPageChanged(oldPage, newPage);

        // Handle project manager specific pages.
        if (oldPage is CreateProjectPage && this.CurrentPage is WebservicePage)
        {
            // Manager pages are added only when moving forward from the start page to the web
            // service page, so the manager chosen at that moment decides which pages follow.
            IProjectManager projectManager =
                this._startPage.SelectedProject?.Manager;

            if (projectManager is not null)
            {
                foreach (
                    object itemToAdd
                    in projectManager.CreateProjectWizardPages()
                )
                {
                    // Items that are not WPF pages are skipped, since only Page objects can be
                    // shown by the wizard.
                    if (itemToAdd is not Page page)
                    {
                        continue;
                    }

                    page.Title = Properties.Translations.CreateProjectTitle;
                    this.Pages.Add(page);
                }
            }
        }
        else if (oldPage is WebservicePage && this.CurrentPage is CreateProjectPage)
        {
            // Going back to the start page drops every manager page, so choosing another project
            // type and moving forward again never duplicates pages. For example, with four pages,
            // only indices 2 and 3 are removed.
            List<Page> itemsToRemove = this.Pages.Skip(2).ToList();

            foreach (Page itemToRemove in itemsToRemove)
            {
                this.Pages.Remove(itemToRemove);
            }
        }

        // Checked after pages are added or removed, so the create text follows the current last
        // page.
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
        // Without a selected manager, Result stays null.
        IProjectManager projectManager = this._startPage.SelectedProject?.Manager;
        if (projectManager is not null)
        {
            // Collect project manager pages.
            object[] pagesToMerge = this.Pages.Skip(2).ToArray();
            ProjectCreationResult result =
                projectManager.PrepareCreationResult(pagesToMerge);

            result.Name = this._startPage.ProjectName.Trim();
            // A manager may set its own manager in the result; only when it is null is the
            // selected one used.
            result.ProjectManager ??= projectManager;
            result.Location = this._startPage.Location;

            SolutionSettings settings = null;
            // Settings with URL, user and password are attached only when a web service URL was
            // entered; otherwise the result keeps whatever the manager set.
            if (!string.IsNullOrWhiteSpace(this._webservicePage.ServiceUrl))
            {
                settings = new SolutionSettings
                {
                    WebServiceUrl = this._webservicePage.ServiceUrl,
                    Username = this._webservicePage.User,
                    Password = this._webservicePage.Password
                };

                result.SolutionSettings = settings;
            }

            this.Result = result;
        }
    }
}
