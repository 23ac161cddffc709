using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.SolutionExplorer;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.ProjectManagement.Properties;

namespace solroFen.Studio.Mobile.ProjectManagement;

/// <summary>
/// Solution explorer node of a mobile project: the folders and files of the base project node,
/// the "Domain Extensions" node, and an entry for the project settings.
/// </summary>
public class MobileProjectViewModel : ProjectViewModel
{
    public MobileProjectViewModel(MobileProject project, IEditorManagerRepository editorManagerRepository, IApplicationKernel kernel) : base(project, editorManagerRepository)
    {
        MobileProject = project;

        Add(kernel.Resolve<DomainExtensionsViewModel>(project));
    }

    public MobileProject MobileProject { get; }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
        var items = base.BuildContextMenuInternal();

        items.Add(new MenuDefinition("MobileProject.Settings", Translations.ProjectSettingsAccessText, null, ProjectManagementComponent.ShowProjectSettingsCommandId, ViewModelImageId.SettingsIcon, "9_Properties", -10, null, MobileProject));

        return items;
    }
}
