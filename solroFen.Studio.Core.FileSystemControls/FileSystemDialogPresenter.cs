/*
 * Opens the project wizards and the file-open dialogs used by the solution commands. Wizard view
 * models come from the kernel, except the import wizard, which wraps a resolved page view model.
 * ShowWizard shows each one in a modal WizardWindow owned by the main window. A wizard's Result is
 * returned only when the window's ShowDialog gives true, and null otherwise. The import wizard
 * opens the imported solution without awaiting it. The two file dialogs return the chosen path, or
 * null when cancelled.
 */
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.FileSystemControls;

/// <summary>
/// Shows the project wizards and the file dialogs of the solution routines. The wizards return
/// their result only when they were finished; a cancelled wizard or dialog gives null.
/// </summary>
public class FileSystemDialogPresenter : IFileSystemDialogPresenter
{
    private readonly IApplicationKernel _kernel;
    private readonly IProjectRegistryInternal _projectRegistry;
    private readonly ISolutionOpener _solutionOpener;

    public FileSystemDialogPresenter(IApplicationKernel kernel, IProjectRegistryInternal projectRegistry, ISolutionOpener solutionOpener)
    {
        this._kernel = kernel;
        this._projectRegistry = projectRegistry;
        this._solutionOpener = solutionOpener;
    }

    public ProjectCreationResult ShowCreateProjectWizard()
    {
        CreateProjectWizardViewModel viewModel = this._kernel.Resolve<CreateProjectWizardViewModel>();

        return ShowWizard(viewModel, Properties.Translations.CreateProjectTitle) ? viewModel.Result : null;
    }

    /// <summary>
    /// A successful import is opened at once as the active solution.
    /// </summary>
    public void ShowImportProjectWizard()
    {
        ImportProjectWizardViewModel viewModel = new ImportProjectWizardViewModel(this._kernel.Resolve<ImportProjectPageViewModel>());

        if (ShowWizard(viewModel, Properties.Translations.ImportProjectTitle) && viewModel.Result is not null)
        {
            // The open is started without awaiting, so this method returns before the solution is
            // loaded; the solution's Id is the path handed to the opener.
            this._solutionOpener.OpenSolutionAsync(viewModel.Result.Solution.Id).FireAndForget();
        }
    }

    public ProjectCreationResult ShowAddNewProjectWizard(Solution solution)
    {
        // The solution is handed to Resolve along with the requested type.
        AddNewProjectWizardViewModel viewModel = this._kernel.Resolve<AddNewProjectWizardViewModel>(solution);

        return ShowWizard(viewModel, Properties.Translations.AddNewProjectTitle) ? viewModel.Result : null;
    }

    /// <summary>
    /// Offers the project files of every registered project type, starting in the solution's
    /// directory.
    /// </summary>
    public string ShowAddExistingProjectDialog(Solution solution)
    {
        // Builds one pattern per registered project: managers with extensions ".a" and ".b" give
        // "*.a;*.b".
        string extensions = string.Join(";", this._projectRegistry.GetAllProjects().Select(p => "*" + p.Manager.FileExtension));
        // InitialDirectory is the folder of the solution file, since a solution's Id is that
        // file's absolute path.
        OpenFileDialog dialog = new OpenFileDialog
        {
            Title = Properties.Translations.AddExistingProjectTitle,
            Filter = $"{Properties.Translations.ProjectFiles}|{extensions}",
            InitialDirectory = Path.GetDirectoryName(solution.Id)
        };

        // ShowDialog returns a nullable bool; only true counts as a chosen file, while false or
        // null gives null.
        return dialog.ShowDialog() == true ? dialog.FileName : null;
    }

    public string ShowAddExistingItemDialog()
    {
        OpenFileDialog dialog = new OpenFileDialog
        {
            Title = Properties.Translations.AddExistingItemTitle,
            Filter = $"{Properties.Translations.AllFiles}|*.*"
        };

        return dialog.ShowDialog() == true ? dialog.FileName : null;
    }

    private static bool ShowWizard(WizardViewModel viewModel, string title)
    {
        // Without a running application, Owner is null and the window is still shown modally.
        WizardWindow window = new WizardWindow
        {
            DataContext = viewModel,
            Title = title,
            Owner = Application.Current?.MainWindow
        };

        // ShowDialog blocks until the window closes; false and null are both treated as cancelled.
        return window.ShowDialog() == true;
    }
}
