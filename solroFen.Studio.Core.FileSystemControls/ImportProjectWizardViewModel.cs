using System.Linq;
using System.Windows.Controls;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Shell.Wizards;

namespace solroFen.Studio.Core.FileSystemControls;

/// <summary>
/// The wizard behind File > New > Project from import: the import page, the web service page and
/// the progress page, then the success or failure page. Entering the progress page starts the
/// import; the action of the success page finishes the wizard with the imported project.
/// </summary>
internal class ImportProjectWizardViewModel : WizardViewModel
{
    // The pages in their fixed order: 0 import, 1 web service, 2 progress.
    private readonly ImportProjectPageViewModel _importPage;
    private readonly WebservicePageViewModel _webservicePage;
    private readonly ImportInProgressPageViewModel _inProgressPage;

    /// <summary>
    /// Gets the imported project; null until an import succeeded.
    /// </summary>
    public Project Result { get; private set; }

    public ImportProjectWizardViewModel(ImportProjectPageViewModel importPage)
    {
        this._importPage = importPage;
        // Not awaited, so the page shows before its initialization finishes.
        this._importPage.InitializeAsync().FireAndForget();
        this._webservicePage = new WebservicePageViewModel(Properties.Translations.ImportProjectTitle);
        // Either outcome shows a new page built from the import result.
        this._inProgressPage = new ImportInProgressPageViewModel(
            result => this.GoToPage(new ImportSucceededPage(new ImportFinishedPageViewModel(result))),
            result => this.GoToPage(new ImportFailedPage(new ImportFinishedPageViewModel(result))));

        ImportProjectPage startPage = new ImportProjectPage { DataContext = this._importPage };
        this.Pages.Add(startPage);
        this.Pages.Add(new WebservicePage { DataContext = this._webservicePage });
        this.Pages.Add(new ImportInProgressPage { DataContext = this._inProgressPage });
        this.GoToPage(startPage);
    }

    protected override void OnCurrentPageChanged(Page oldPage, Page newPage)
    {
        base.OnCurrentPageChanged(oldPage, newPage);

        // A result page left by Back is dropped, so the next import shows a new one.
        if (oldPage is ImportSucceededPage or ImportFailedPage)
        {
            this.Pages.Remove(oldPage);
        }

        this.NextButtonText = this.CurrentPage is WebservicePage ? Properties.Translations.ImportAccessText : string.Empty;
        this.ActionButtonText = this.CurrentPage is ImportSucceededPage ? Properties.Translations.OpenAccessText : string.Empty;

        if (this.CurrentPage is ImportInProgressPage)
        {
            ServiceMetaData serviceMetaData = new ServiceMetaData(this._webservicePage.ServiceUrl, this._webservicePage.User, this._webservicePage.Password);
            ImportProjectRequest request = new ImportProjectRequest(
                this._importPage.SelectedProject.Manager,
                this._importPage.ProjectName.Trim(),
                this._importPage.Location,
                this._importPage.SourceFolder,
                serviceMetaData);
            this._inProgressPage.ImportAsync(request).FireAndForget();
        }
        else if (oldPage is ImportInProgressPage)
        {
            this._inProgressPage.Reset();
        }
    }

    /// <summary>
    /// Back from a result page returns to the web service page, before the import started.
    /// </summary>
    public override void GoBack()
    {
        if (this.CurrentPage is ImportSucceededPage or ImportFailedPage)
        {
            this.CurrentIndex = 1;
            return;
        }

        base.GoBack();
    }

    public override void ExecuteAction()
    {
        if (this.CurrentPage is ImportSucceededPage)
        {
            this.Result = this._inProgressPage.Project;
        }
    }
}
