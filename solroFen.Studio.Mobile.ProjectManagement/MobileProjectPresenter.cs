using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.ProjectManagement.Properties;

namespace solroFen.Studio.Mobile.ProjectManagement;

/// <summary>
/// Presents the mobile project type in the wizards and the solution explorer.
/// </summary>
public class MobileProjectPresenter : IProjectPresenter
{
    private readonly IApplicationKernel _kernel;

    public MobileProjectPresenter(IApplicationKernel kernel)
    {
        _kernel = kernel;
    }

    public string ShortName => Translations.MobileProjectShortName;

    public string Name => Translations.MobileProjectName;

    public string Description => Translations.MobileProjectDescription;

    /// <summary>
    /// Workflow files sit directly in the project folder (a new project's Main.mwf is created
    /// there), so there is no separate source folder.
    /// </summary>
    public string SourceFolderName => string.Empty;

    public string Icon => "MobileProjectIcon";

    public string FileExtension => MobileConstants.ProjectFileExtension;

    /// <summary>
    /// Shows the settings of a mobile project in a modal dialog; only OK writes them to the
    /// project. Other projects are not shown.
    /// </summary>
    public void ShowProjectSettingsWindow(Project project)
    {
        if (project is not MobileProject mobileProject)
        {
            return;
        }

        var viewModel = _kernel.Resolve<ProjectSettingsViewModel>(mobileProject);
        var dialog = new ContentDialog
        {
            Title = string.Format(Translations.ProjectSettingsTitle, mobileProject.Name),
            Content = new ProjectSettingsForm { DataContext = viewModel },
            PrimaryButtonText = Translations.OkAccessText,
            CloseButtonText = Translations.CancelAccessText,
        };

        if (dialog.ShowDialog() == true && dialog.ContentDialogResult == ContentDialogResult.Primary)
        {
            viewModel.Apply();
        }
    }

    /// <summary>
    /// The solution explorer node of the mobile project, built by the kernel with its services.
    /// </summary>
    public object GetProjectViewModelForProject(Project project) => _kernel.Resolve<MobileProjectViewModel>((MobileProject)project);
}
