using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.ProjectManagement.Properties;

namespace solroFen.Studio.Mobile.ProjectManagement;

/// <summary>
/// Presents the mobile project type in the wizards and the solution explorer.
/// </summary>
public class MobileProjectPresenter : IProjectPresenter
{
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
    /// The mobile project settings window belongs to the mobile user interface and is not part of
    /// this assembly yet; until it is, there is nothing to show.
    /// </summary>
    public void ShowProjectSettingsWindow(Project project)
    {
    }

    /// <summary>
    /// No mobile project node exists yet: the solution explorer then builds its standard project
    /// node with this presenter's icon.
    /// </summary>
    public object GetProjectViewModelForProject(Project project) => null!;
}
