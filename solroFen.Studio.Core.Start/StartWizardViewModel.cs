/*
 * Drives the start wizard: a start page hands back a choice through a callback, and from there the
 * user can branch into a create-project flow or an import-project flow whose pages are built on
 * demand. Both flows rely on fixed positions in Pages: the start page first, the create or import
 * page at index 1, the web service page at index 2, and either project-type pages or the import
 * progress page from index 3. OnCurrentPageChanged reacts to each page change by setting button
 * texts, adding or dropping project-type pages and starting or resetting the import. ExecuteAction
 * turns a finished flow into an OpenResult or CreateResult in Result, which otherwise stays a
 * CloseResult.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.FileSystemControls;
using solroFen.Studio.Core.Shell.Wizards;
using solroFen.Studio.Core.Start.Resources.Translations;
using solroFen.Studio.Core.Start.Results;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Contract.Wizard;

namespace solroFen.Studio.Core.Start
{
    public class StartWizardViewModel : WizardViewModel
    {
        /// <summary>
        /// Used to resolve the page view models; set once in the constructor.
        /// </summary>
        private readonly IApplicationKernel _kernel;

        /// <summary>
        /// Gets the result to execute.
        /// </summary>
        internal ResultBase Result { get; private set; } = new CloseResult();

        /// <summary>
        /// Initializes a new instance of the StartWizardViewModel class.
        /// </summary>
        public StartWizardViewModel(IApplicationKernel kernel)
        {
            _kernel = kernel;

            StartPage startPage = new StartPage(_kernel.Resolve<StartPageViewModel>(new Action<ResultBase>(result =>
            {
                // The start page's view model reports its choice here, and storing it before
                // GoNext means Result already holds that choice when navigation moves on.
                Result = result;
                GoNext();
            })));

            GoToPage(startPage);
        }

        internal void GoToCreateProjectPage()
        {
            // The create page and the web service page are appended in this order, which later
            // code relies on as indexes 1 and 2; project-type pages are only added once the user
            // moves past the create page.
            CreateProjectPageViewModel                 createProjectPageViewModel = _kernel.Resolve<CreateProjectPageViewModel>();
            solroFen.Studio.Core.FileSystemControls.CreateProjectPage createProjectPage  = new solroFen.Studio.Core.FileSystemControls.CreateProjectPage { DataContext = createProjectPageViewModel };
            Pages.Add(createProjectPage);

            WebservicePageViewModel webservicePageViewModel = new WebservicePageViewModel(Translations.CreateProjectTitle);
            WebservicePage          webservicePage          = new WebservicePage { DataContext = webservicePageViewModel };
            Pages.Add(webservicePage);

            // Navigation happens after both pages are in Pages, so the button logic already sees
            // the web service page.
            GoToPage(createProjectPage);
        }

        internal void GoToImportProjectPage()
        {
            ImportProjectPageViewModel                 importProjectPageViewModel     = _kernel.Resolve<ImportProjectPageViewModel>();
            // Initialization is started but not awaited, so the import page can be shown while its
            // view model is still loading.
            importProjectPageViewModel.InitializeAsync().FireAndForget();
            solroFen.Studio.Core.FileSystemControls.ImportProjectPage     importProjectPage              = new solroFen.Studio.Core.FileSystemControls.ImportProjectPage { DataContext = importProjectPageViewModel };
            GoToPage(importProjectPage);

            WebservicePageViewModel webservicePageViewModel = new WebservicePageViewModel(Translations.ImportProjectTitle);
            WebservicePage          webservicePage          = new WebservicePage { DataContext = webservicePageViewModel };
            Pages.Add(webservicePage);

            // The callbacks replace the progress page with a new succeeded or failed page built
            // from the import result; those pages are not added to Pages here.
            ImportInProgressPageViewModel importInProgressPageViewModel = new ImportInProgressPageViewModel(
                result => GoToPage(new ImportSucceededPage(new ImportFinishedPageViewModel(result))),
                result => GoToPage(new ImportFailedPage(new ImportFinishedPageViewModel(result))));

            ImportInProgressPage importInProgressPage = new ImportInProgressPage { DataContext = importInProgressPageViewModel };
            Pages.Add(importInProgressPage);
        }

        /// <inheritdoc />
        protected override void OnCurrentPageChanged(Page oldPage, Page newPage)
        {
            base.OnCurrentPageChanged(oldPage, newPage);

            // Update button texts.
            switch (CurrentPage)
            {
                case StartPage:
                    ActionButtonText = string.Empty;
                    NextButtonText   = string.Empty;
                    // Returning to the start page drops every page after the first, so whichever
                    // flow is chosen next starts from freshly built pages.
                    Pages.Skip(1).ToList().ForEach(p => Pages.Remove(p));

                    break;

                case CreateProjectPage:
                    NextButtonText   = string.Empty;
                    ActionButtonText = string.Empty;

                    break;

                case ImportSucceededPage:
                    NextButtonText   = string.Empty;
                    ActionButtonText = Translations.OpenAccessText;

                    break;

                case ImportFailedPage:
                    NextButtonText   = string.Empty;
                    ActionButtonText = string.Empty;

                    break;
                
                default:
                    NextButtonText   = string.Empty;
                    ActionButtonText = string.Empty;

                    break;
            }

            // Add or remove the project type pages.
            switch (oldPage)
            {
                // Moving forward from the create page to the web service page appends the selected
                // project type's own pages after index 2, each given the create title; with no
                // selected project nothing is added.
                case solroFen.Studio.Core.FileSystemControls.CreateProjectPage createProjectPage when CurrentPage is WebservicePage:
                    CreateProjectPageViewModel createProjectPageViewModel = createProjectPage.DataContext as CreateProjectPageViewModel;
                    IProjectManager?           projectManager             = createProjectPageViewModel?.SelectedProject?.Manager;
                    if (projectManager != null)
                    {
                        foreach (Page page in projectManager.CreateProjectWizardPages().OfType<Page>())
                        {
                            page.Title = Translations.CreateProjectTitle;
                            Pages.Add(page);
                        }
                    }
                    break;
                
                case WebservicePage:
                    // Going back from the web service page to the create page removes those
                    // appended pages, so moving forward again, possibly with another project type,
                    // adds a fresh set instead of duplicates.
                    if (CurrentPage is solroFen.Studio.Core.FileSystemControls.CreateProjectPage)
                    {
                        // Remove ProjectType pages.
                        foreach (Page page in Pages.Skip(3).ToList()) Pages.Remove(page);
                    }
                    break;
            }

            // The create button appears on whichever page is last in the create flow: if the
            // project type adds two pages, Pages is start, create, web service, P1, P2 and it
            // shows on P2; if it adds none, it shows on the web service page.
            if (CurrentPage == Pages.Last() && Pages.OfType<solroFen.Studio.Core.FileSystemControls.CreateProjectPage>().Any())
            {
                NextButtonText   = string.Empty;
                ActionButtonText = Translations.CreateAccessText;
            }
            else if (CurrentPage is WebservicePage && Pages.OfType<ImportProjectPage>().Any())
            {
                // In the import flow the forward button of the web service page is labelled as the
                // import action.
                NextButtonText   = Translations.ImportAccessText;
                ActionButtonText = string.Empty;
            }
            else if (CurrentPage is ImportSucceededPage)
            {
                NextButtonText   = string.Empty;
                ActionButtonText = Translations.OpenAccessText;
            }
            else
            {
                // NextButtonText is left as the first switch set it.
                ActionButtonText = string.Empty;
            }

            // Entering the progress page starts the import from the data collected on the pages at
            // indexes 1 and 2; if either holds a different view model, no import is started.
            if (CurrentPage is ImportInProgressPage importInProgressPage && importInProgressPage.DataContext is ImportInProgressPageViewModel importInProgressPageViewModel
                && Pages[1].DataContext is ImportProjectPageViewModel importProjectPageViewModel && Pages[2].DataContext is WebservicePageViewModel webservicePageViewModel)
            {
                ServiceMetaData      serviceMetaData = new ServiceMetaData(webservicePageViewModel.ServiceUrl, webservicePageViewModel.User, webservicePageViewModel.Password);

                ImportProjectRequest importProjectRequest = new ImportProjectRequest(
                    importProjectPageViewModel.SelectedProject.Manager,

                    importProjectPageViewModel.ProjectName,
                    importProjectPageViewModel.Location,
                    importProjectPageViewModel.SourceFolder,

                    serviceMetaData);
                // Not awaited; the view model's success or failure callback moves the wizard on
                // when the import ends.
                importInProgressPageViewModel.ImportAsync(importProjectRequest).FireAndForget();
            }
            else if (oldPage is ImportInProgressPage importInProgressPageOld && importInProgressPageOld.DataContext is ImportInProgressPageViewModel importInProgressPageViewModelOld)
            {
                // Reset vm.
                importInProgressPageViewModelOld.Reset();
            }
        }

        /// <inheritdoc />
        public override void GoBack()
        {
            // Back from a result page rebuilds the whole import flow with new pages and a new
            // progress view model, then shows index 1, the import page, keeping the user's path
            // back to the input form.
            if (CurrentPage is ImportSucceededPage || CurrentPage is ImportFailedPage)
            {
                // Remove all created pages and pages after import page
                Pages.Skip(1).ToList().ForEach(p => Pages.Remove(p));
                GoToImportProjectPage();
                CurrentIndex = 1;
            }
            else
            {
                base.GoBack();
            }
        }

        /// <inheritdoc />
        public override void ExecuteAction()
        {
            if (CurrentPage is ImportSucceededPage)
            {
                // The progress page sits at index 3 in the import flow; without an imported
                // project the code falls through to the create branch, which in the import flow
                // finds no create page and leaves Result unchanged.
                if (Pages[3].DataContext is ImportInProgressPageViewModel importInProgressPageViewModel && importInProgressPageViewModel.Project != null)
                {
                    Result = new OpenResult(importInProgressPageViewModel.Project.Solution.Id);
                    return;
                }
            }

            CreateProjectPage? createProjectPage = Pages.OfType<CreateProjectPage>().FirstOrDefault();
            if (createProjectPage != null)
            {
                CreateProjectPageViewModel createProjectPageViewModel = createProjectPage.DataContext as CreateProjectPageViewModel;
                IProjectManager? projectManager = createProjectPageViewModel?.SelectedProject?.Manager;
                if (projectManager != null)
                {
                    WebservicePage? webservicePage = Pages.OfType<WebservicePage>().FirstOrDefault();
                    if (webservicePage != null)
                    {
                        WebservicePageViewModel? webservicePageViewModel = webservicePage.DataContext as WebservicePageViewModel;
                        if (webservicePageViewModel != null)
                        {
                            // Pages from index 3 on are the project-type pages, so the manager
                            // builds its result from exactly the pages it contributed.
                            ProjectCreationResult presentationCreationResult = projectManager.PrepareCreationResult(Pages.Skip(3).ToArray())!;
                            presentationCreationResult.Name = createProjectPageViewModel!.ProjectName.Trim();
                            // The manager is filled in only when PrepareCreationResult left it
                            // null.
                            presentationCreationResult.ProjectManager ??= projectManager;
                            presentationCreationResult.Location = createProjectPageViewModel.Location;
                            SolutionSettings? solutionSettings = null;
                            // Settings are attached only when a URL was entered; a URL of only
                            // spaces counts as blank, so whatever SolutionSettings
                            // PrepareCreationResult produced is kept.
                            if (!string.IsNullOrWhiteSpace(webservicePageViewModel.ServiceUrl))
                            {
                                solutionSettings = new SolutionSettings
                                {
                                    WebServiceUrl = webservicePageViewModel.ServiceUrl,
                                    Username = webservicePageViewModel.User,
                                    Password = webservicePageViewModel.Password
                                };
                                presentationCreationResult.SolutionSettings = solutionSettings;
                            }
                            // Only stores the outcome; this method does not navigate or close the
                            // wizard itself.
                            Result = new CreateResult { Result = presentationCreationResult };
                        }
                    }
                }
            }
        }
    }
}
