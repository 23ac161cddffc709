using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Controls.Routes;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.ProjectManagement;

/// <summary>
/// The settings of a mobile project as the settings window edits them: the form works on a copy
/// of the project, and only <see cref="Apply"/> writes the copy back, so a cancelled window
/// leaves the project untouched.
/// </summary>
public class ProjectSettingsViewModel : ObservableObject
{
    public ProjectSettingsViewModel(MobileProject project, IMobileWorkflowRepository workflowRepository)
    {
        Project = project;
        Settings = (MobileProject)project.Clone();

        // Only items that can be started on their own can be the start route.
        StartRoute = new Reference<Endpoint>(new EndpointSelector(project, workflowRepository, i => i is IActivator).SelectEndpoint, project.StartRoute);
    }

    public MobileProject Project { get; }

    /// <summary>
    /// The copy the form binds to.
    /// </summary>
    public MobileProject Settings { get; }

    public Reference<Endpoint> StartRoute { get; }

    /// <summary>
    /// Writes the edited settings to the project; unchanged values raise no change.
    /// </summary>
    public void Apply()
    {
        Project.ProcessName = Settings.ProcessName;
        Project.StartRoute = StartRoute.ReferencedItem;
        Project.ContractVersion = Settings.ContractVersion;
        Project.IncrementContractVersionOnExport = Settings.IncrementContractVersionOnExport;
        Project.WorkflowVersion = Settings.WorkflowVersion;
        Project.ResourcesVersion = Settings.ResourcesVersion;
        Project.IncrementResourcesVersionOnExport = Settings.IncrementResourcesVersionOnExport;
        Project.LoadProcessTimeout = Settings.LoadProcessTimeout;
        Project.SyncDatabaseTimeout = Settings.SyncDatabaseTimeout;
        Project.DownloadDocumentTimeout = Settings.DownloadDocumentTimeout;
        Project.UploadDocumentTimeout = Settings.UploadDocumentTimeout;
        Project.EnableRequestLogging = Settings.EnableRequestLogging;
        Project.EnableAnswerLogging = Settings.EnableAnswerLogging;
        Project.EnableTimeLogging = Settings.EnableTimeLogging;
    }
}
