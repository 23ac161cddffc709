/*
 * Sets up the studio's core shell. Through its contributor interfaces it registers commands and
 * their key gestures, a File/Edit/View/Tools/Help menu tree that points at those commands by id
 * string, the shell services, an export options form, an image editor and a what's-new document,
 * and two settings. Initialize stores the shared services that the command handlers read, so it
 * has to run before any handler executes. Most handlers return without doing anything when the
 * service or active solution they need is null. The command, menu, options, document and settings
 * registrations each have an unregister method that removes the same ids, so an id changed in one
 * place must be changed in its pair.
 */
using Microsoft.Win32;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Components;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Shell.ExportSettings;
using solroFen.Studio.Core.Shell.Extensions;
using solroFen.Studio.Core.Shell.ImageViewer;
using solroFen.Studio.Core.Shell.Resources;
using solroFen.Studio.Core.Shell.Status;
using solroFen.Studio.Core.Shell.WhatsNew;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace solroFen.Studio.Core.Shell;

/// <summary>
/// One object acts as every contributor the host asks for. The fields filled by Initialize are
/// shared by all of the command handlers and predicates below.
/// </summary>
public class ShellComponent : IComponent,
    ICommandContributor,
    IMenuContributor,
    IServiceContributor,
    IOptionsContributor,
    IDocumentContributor,
    ISettingsContributor
{
    private ISolutionSaver? _solutionSaver;
    private ISolutionCloser? _solutionCloser;
    private IStartRoutine? _startRoutine;
    private IExporter? _exporter;
    /// <summary>
    /// Declared non-nullable but only assigned in Initialize. The import handler and the import
    /// menu predicate read ActiveSolution from it directly.
    /// </summary>
    private Workspace _workspace = null!;
    private IExtensionManager _extensionManager = null!;
    private IFileLogger? _fileLogger;
    private IDocumentPresenter? _documentPresenter;
    private StudioContext? _studioContext;
    private IExternalClassManager _externalClassManager;
    private IDialogPresenter _dialogPresenter;
    private ISettingsPresenter? _settingsPresenter;

    /// <summary>
    /// Built in Initialize from the dialog presenter, because that presenter is only available from
    /// that point.
    /// </summary>
    private WebserviceCacheImporter _webserviceCacheImporter;
    /// <summary>
    /// Evaluates to this class's namespace, "solroFen.Studio.Core.Shell". It falls back to an empty
    /// string only if the type had no namespace.
    /// </summary>
    public string Name => typeof(ShellComponent).Namespace ?? string.Empty;

    public void Initialize(
        ISolutionSaver solutionSaver,
        ISolutionCloser solutionCloser,
        IStartRoutine startup,
        IExporter exporter,
        Workspace workspace,
        IExtensionManager extensionManager,
        IFileLogger fileLogger,
        IDocumentPresenter documentPresenter,
        StudioContext studioContext,
        IExternalClassManager externalClassManager,
        IDialogPresenter dialogPresenter,
        ISettingsPresenter settingsPresenter)
    {
        // Assigns every dependency as given, with no null checks. The handlers' own null guards
        // decide what happens when a service is missing.
        _solutionSaver = solutionSaver;
        _solutionCloser = solutionCloser;
        _startRoutine = startup;
        _exporter = exporter;
        _workspace = workspace;
        _extensionManager = extensionManager;
        _fileLogger = fileLogger;
        _documentPresenter = documentPresenter;
        _studioContext = studioContext;
        _externalClassManager = externalClassManager;
        _dialogPresenter= dialogPresenter;
        _settingsPresenter = settingsPresenter;
        // A new importer is created on every Initialize call and keeps a reference to the dialog
        // presenter passed in.
        _webserviceCacheImporter = new(dialogPresenter);

    }

    // ─── ICommandContributor ──────────────────────────────────────────────

    public void RegisterCommands(ICommandRegistry registry)
    {
        // The file and edit groups are registered first, and then the tool and help commands.
        // Every id registered here appears again in UnregisterCommands.
        RegisterFileCommands(registry);
        RegisterEditCommands(registry);

        // The third argument is the key gesture. Commands registered without one get no shortcut
        // from this call.
        registry.RegisterCommand(
            "Pit.Studio.ManageExtensions",
            new Command(ShowExtensionsWindow),
            "Ctrl+Shift+E");

        registry.RegisterCommand(
            "Pit.Studio.OpenLogFile",
            new Command(OpenLogFile));

        registry.RegisterCommand(
            "Pit.Studio.OpenDocumentation",
            new Command(OpenDocumentation),
            "Ctrl+F1");

        registry.RegisterCommand(
            "Pit.Studio.ImportWebserviceCache",
            new Command(ShowImportWebserviceCacheWindow));

        registry.RegisterCommand(
            "Pit.Studio.ShowSettings",
            new Command(ShowSettings));
    }

    private void RegisterFileCommands(ICommandRegistry registry)
    {
        // OpenSolution and Exit reuse predefined StudioCommands, and Save reuses WPF's
        // ApplicationCommands.Save. Their execution is not implemented in this class, unlike the
        // Command delegates below.
        registry.RegisterCommand("Pit.Studio.OpenSolution", StudioCommands.OpenSolution);

        // CanCloseSolution acts as the can-execute predicate, so the command's enabled state
        // follows the solution closer.
        registry.RegisterCommand(
            "Pit.Studio.CloseSolution",
            new Command(CloseSolution, CanCloseSolution));

        registry.RegisterCommand("Pit.Studio.Save", ApplicationCommands.Save);

        registry.RegisterCommand(
            "Pit.Studio.SaveAll",
            new Command(SaveAll),
            "Ctrl+Shift+S");

        registry.RegisterCommand("Pit.Studio.Exit", StudioCommands.Exit);

        registry.RegisterCommand(
            "Pit.Studio.ExportAll",
            new Command(ExportSolution),
            "Ctrl+E");

        // Gets CanExportCurrentProject as its predicate, which applies the same panel-or-editor
        // choice that ExportCurrentProject makes.
        registry.RegisterCommand(
            "Pit.Studio.ExportCurrentProject",
            new Command(ExportCurrentProject, CanExportCurrentProject),
            "F6");
    }

    /// <summary>
    /// Static because it touches no instance state. All of these except BeginEdit are WPF routed
    /// ApplicationCommands, which are handled by whichever element has focus.
    /// </summary>
    private static void RegisterEditCommands(ICommandRegistry registry)
    {
        registry.RegisterCommand("Pit.Studio.Undo", ApplicationCommands.Undo);
        registry.RegisterCommand("Pit.Studio.Redo", ApplicationCommands.Redo);
        registry.RegisterCommand("Pit.Studio.Cut", ApplicationCommands.Cut);
        registry.RegisterCommand("Pit.Studio.Copy", ApplicationCommands.Copy);
        registry.RegisterCommand("Pit.Studio.Paste", ApplicationCommands.Paste);
        registry.RegisterCommand("Pit.Studio.Delete", ApplicationCommands.Delete);
        registry.RegisterCommand("Pit.Studio.SelectAll", ApplicationCommands.SelectAll);
        registry.RegisterCommand("Pit.Studio.BeginEdit", StudioCommands.BeginEdit);
    }

    /// <summary>
    /// Every id must match its registration string exactly. A mismatch would leave that command
    /// registered after this component is removed.
    /// </summary>
    public void UnregisterCommands(ICommandRegistry registry)
    {
        registry.UnregisterCommand("Pit.Studio.OpenSolution");
        registry.UnregisterCommand("Pit.Studio.CloseSolution");
        registry.UnregisterCommand("Pit.Studio.Save");
        registry.UnregisterCommand("Pit.Studio.SaveAll");
        registry.UnregisterCommand("Pit.Studio.Exit");
        registry.UnregisterCommand("Pit.Studio.ExportAll");
        registry.UnregisterCommand("Pit.Studio.ExportCurrentProject");
        registry.UnregisterCommand("Pit.Studio.Undo");
        registry.UnregisterCommand("Pit.Studio.Redo");
        registry.UnregisterCommand("Pit.Studio.Cut");
        registry.UnregisterCommand("Pit.Studio.Copy");
        registry.UnregisterCommand("Pit.Studio.Paste");
        registry.UnregisterCommand("Pit.Studio.Delete");
        registry.UnregisterCommand("Pit.Studio.SelectAll");
        registry.UnregisterCommand("Pit.Studio.BeginEdit");
        registry.UnregisterCommand("Pit.Studio.ManageExtensions");
        registry.UnregisterCommand("Pit.Studio.OpenLogFile");
        registry.UnregisterCommand("Pit.Studio.OpenDocumentation");
        registry.UnregisterCommand("Pit.Studio.ImportWebserviceCache");
        registry.UnregisterCommand("Pit.Studio.ShowSettings");
    }

    // ─── Command implementations ──────────────────────────────────────────

    private void ShowExtensionsWindow()
    {
        // No extensions window is shown without an extension manager.
        if (_extensionManager is null) return;

        var window = new WizardWindow
        {
            DataContext = new ExtensionsWizardViewModel(_extensionManager)
        };
        // ShowDialog is modal, so this handler does not return until the wizard window closes.
        window.ShowDialog();
    }

    private void ShowSettings()
    {
        // Does nothing when no settings presenter was supplied.
        _settingsPresenter?.ShowSettings();
    }

    private void OpenLogFile()
    {
        _fileLogger?.OpenLogFile();
    }

    private void OpenDocumentation()
    {
        // UseShellExecute true lets the operating system open the address with its default
        // handler. Without it, Process.Start on .NET would treat the address as an executable file
        // name.
        Process.Start(new ProcessStartInfo
        {
            FileName = "https://help.example/documentation/index.html",
            UseShellExecute = true
        });
    }

    /// <summary>
    /// Declared async void so that it fits the Command's parameterless delegate while still
    /// awaiting the close and the start window.
    /// </summary>
    private async void CloseSolution()
    {
        // When the closer returns false, the handler stops here and the start window is not shown.
        if (!await _solutionCloser.CloseActiveSolutionAsync())
            return;

        if (_startRoutine is null) return;

        // The start window is shown only after the active solution has been closed.
        await _startRoutine.ShowStartWindowAsync();
    }

    private void SaveAll()
    {
        // Saves the whole active solution in one call through the saver, not just the current
        // document.
        if (_solutionSaver is null)
            return;

        // Without an active solution there is nothing to save, so the command does nothing.
        if (_workspace?.ActiveSolution is null)
            return;

        _solutionSaver.SaveSolution(_workspace.ActiveSolution);
    }

    private bool CanCloseSolution()
    {
        // Delegates entirely to the solution closer. This is the predicate that enables or
        // disables CloseSolution.
        return _solutionCloser.CanCloseSolution();
    }

    /// <summary>
    /// Exports the entire active solution. It is async void for the same delegate reason as
    /// CloseSolution, and it returns early when there is no exporter or no active solution.
    /// </summary>
    private async void ExportSolution()
    {
        if (_exporter is null)
            return;

        if (_workspace?.ActiveSolution is null)
            return;

        await _exporter.ExportSolutionAsync(_workspace.ActiveSolution);
    }

    private void ExportCurrentProject()
    {
        // Chooses the export target by focus. With Solution Explorer as the active panel, the
        // selected project is exported; otherwise the project of the file in the last focused
        // editor is exported. For example, with Solution Explorer active and no project selected,
        // nothing is exported even if an editor is open.
        if (_studioContext?.Docking.ActivePanel == "Pit.Studio.SolutionExplorer")
        {
            var selectedProject = _studioContext?.SolutionExplorer.SelectedProject;
            // FireAndForget starts the export without awaiting it, so the handler returns at once.
            if (selectedProject is not null)
                _exporter?.ExportProjectAsync(selectedProject).FireAndForget();
        }
        else
        {
            // Only an Editor document has a file and project. Any other last-focused document, or
            // none at all, leaves the command with no effect.
            if (_documentPresenter?.GetLastFocusedDocument() is Editor editor)

                _exporter?.ExportProjectAsync(editor.File.Project).FireAndForget();
        }
    }

    /// <summary>
    /// Mirrors the branch in ExportCurrentProject, so the command is enabled exactly when that
    /// method would find a project to export.
    /// </summary>
    private bool CanExportCurrentProject()
    {
        // The comparison is only true when _studioContext is non-null, so the next line can
        // dereference it without a null-conditional.
        if (_studioContext?.Docking.ActivePanel == "Pit.Studio.SolutionExplorer")
            return _studioContext.SolutionExplorer.SelectedProject is not null;

        return _documentPresenter?.GetLastFocusedDocument() is Editor;
    }

    private void ShowImportWebserviceCacheWindow()
    {
        // The import needs a target solution. With none open, the handler returns before any
        // dialog appears.
        var solution = _workspace.ActiveSolution;
        if (solution is null) return;

        // This import call returns before reinitialization of external classes for the same
        // solution is started.
        _webserviceCacheImporter.ImportWerserviceCache(solution);

        //Do fire and forget to not block UI thread while reinitializing external classes
        _externalClassManager.InitializeAsync(solution).FireAndForget();
    }

    // ─── IMenuContributor ─────────────────────────────────────────────────

    public void RegisterMenus(IMenuRegistry registry)
    {
        // Menu items refer to commands by the ids registered in RegisterCommands. The final number
        // sets the order value: File 0, Edit 10, View 20, Tools 40 and Help 1000.
        RegisterFileMenus(registry);
        RegisterEditMenus(registry);

        // Top-level parents
        registry.RegisterParentMenu("Pit.Studio.View", Translations.MenuView, 20);
        registry.RegisterParentMenu("Pit.Studio.Tools", Translations.ToolsAccessText, 40);
        // The arguments are item id, text, command id, parent id, icon key, group and order. A
        // null group leaves the item outside any named group.
        registry.RegisterMenu("Pit.Studio.Extensions.ManageExtensions", Translations.MenuManageExtensions,
            "Pit.Studio.ManageExtensions", "Pit.Studio.Tools", "ExtensionIcon", null, 0);

        registry.RegisterParentMenu("Pit.Studio.Help", Translations.HelpAccessText, 1000);
        // Both help items share the group "9_About" and are told apart by their order values, 1000
        // and 1100.
        registry.RegisterMenu("Pit.Studio.Help.OpenLogFile", Translations.OpenLogFileAccessText,
            "Pit.Studio.OpenLogFile", "Pit.Studio.Help", "LogFileIcon", "9_About", 1000);
        registry.RegisterMenu("Pit.Studio.Help.OpenDocumentation", Translations.OpenDocumentationAccessText,
            "Pit.Studio.OpenDocumentation", "Pit.Studio.Help", "HelpIcon", "9_About", 1100);

        // The extra predicate checks for an active solution, the same condition
        // ShowImportWebserviceCacheWindow checks before importing.
        registry.RegisterMenu("Pit.Studio.Tools.ImportWebserviceCache", Translations.MenuImportWebserviceCache,
            "Pit.Studio.ImportWebserviceCache", "Pit.Studio.Tools", "ImportIcon", null, 30,
            ctx => _workspace.ActiveSolution is not null);
        registry.RegisterMenu("Pit.Studio.Tools.Options", Translations.MenuOptions,
            "Pit.Studio.ShowSettings", "Pit.Studio.Tools", "SettingsIcon", "9_Options", 1000);
    }

    /// <summary>
    /// New and Open are submenu parents inside File, and both belong to group "0_NewOpen". Items
    /// that pass no order argument rely on the registry's default.
    /// </summary>
    private static void RegisterFileMenus(IMenuRegistry registry)
    {
        registry.RegisterParentMenu("Pit.Studio.File", Translations.MenuFile, 0);
        registry.RegisterParentMenu("Pit.Studio.File.New", Translations.MenuNew, "Pit.Studio.File", "0_NewOpen");
        registry.RegisterParentMenu("Pit.Studio.File.Open", Translations.MenuOpen, "Pit.Studio.File", "0_NewOpen", 10);

        registry.RegisterMenu("Pit.Studio.File.Open.Solution", Translations.MenuSolutionContinue,
            "Pit.Studio.OpenSolution", "Pit.Studio.File.Open", "OpenProjectIcon");

        registry.RegisterMenu("Pit.Studio.File.CloseSolution", Translations.MenuCloseSolution,
            "Pit.Studio.CloseSolution", "Pit.Studio.File", "CloseProjectIcon", "2_Close");

        registry.RegisterMenu("Pit.Studio.File.Save", Translations.MenuSave,
            "Pit.Studio.Save", "Pit.Studio.File", "SaveIcon", "3_Save");

        registry.RegisterMenu("Pit.Studio.File.SaveAll", Translations.MenuSaveAll,
            "Pit.Studio.SaveAll", "Pit.Studio.File", "SaveAllIcon", "3_Save", 100);

        registry.RegisterMenu("Pit.Studio.File.Exit", Translations.MenuExit,
            "Pit.Studio.Exit", "Pit.Studio.File", null, "9_Exit");

        registry.RegisterMenu("Pit.Studio.File.Export", Translations.MenuExportSolution,
            "Pit.Studio.ExportAll", "Pit.Studio.File", "ExportIcon", "4_Export", 10);

        registry.RegisterMenu("Pit.Studio.File.ExportCurrentProject", Translations.MenuExportProject,
            "Pit.Studio.ExportCurrentProject", "Pit.Studio.File", "ExportIcon", "4_Export", 20);
    }

    private static void RegisterEditMenus(IMenuRegistry registry)
    {
        registry.RegisterParentMenu("Pit.Studio.Edit", Translations.MenuEdit, 10);
        // Passes string.Empty as its command id, so no command from this class is attached to
        // Edit.Add.
        registry.RegisterMenu("Pit.Studio.Edit.Add", Translations.AddAccessText, string.Empty, "Pit.Studio.Edit",
            null, "1_Insert");
        registry.RegisterMenu("Pit.Studio.Edit.Undo", Translations.UndoAccessText, "Pit.Studio.Undo",
            "Pit.Studio.Edit", "UndoIcon", "2_Undo");
        registry.RegisterMenu("Pit.Studio.Edit.Redo", Translations.RedoAccessText, "Pit.Studio.Redo",
            "Pit.Studio.Edit", "RedoIcon", "2_Undo", 10);
        registry.RegisterMenu("Pit.Studio.Edit.Cut", Translations.MenuCut, "Pit.Studio.Cut",
            "Pit.Studio.Edit", "CutIcon", "7_CopyPaste");
        registry.RegisterMenu("Pit.Studio.Edit.Copy", Translations.MenuCopy, "Pit.Studio.Copy",
            "Pit.Studio.Edit", "CopyIcon", "7_CopyPaste", 10);
        registry.RegisterMenu("Pit.Studio.Edit.Paste", Translations.MenuPaste, "Pit.Studio.Paste",
            "Pit.Studio.Edit", "PasteIcon", "7_CopyPaste", 20);
        registry.RegisterMenu("Pit.Studio.Edit.Delete", Translations.MenuDelete, "Pit.Studio.Delete",
            "Pit.Studio.Edit", "DeleteIcon", "7_CopyPaste", 30);
        registry.RegisterMenu("Pit.Studio.Edit.SelectAll", Translations.MenuSelectAll, "Pit.Studio.SelectAll",
            "Pit.Studio.Edit", "SelectAllIcon", "8_Select");
    }

    // ─── IServiceContributor ──────────────────────────────────────────────

    public void RegisterServices(IServiceRegistry registry)
    {
        // Shell is registered under three interfaces and StatusBar under two. The last three types
        // use RegisterTransient instead of RegisterService. No matching unregister method exists
        // for these services.
        registry.RegisterService<StatusBarViewModel>();
        registry.RegisterService<IStatusManager, StatusBar>();
        registry.RegisterService<ILogger, StatusBar>();
        registry.RegisterService<IDeletionConfirmationPresenter, DeletionConfirmationPresenter>();
        registry.RegisterService<MainWindow>();
        registry.RegisterService<MainWindowViewModel>();
        registry.RegisterService<IPlatform, WPFPlatform>();
        registry.RegisterService<IDialogPresenter, Shell>();
        registry.RegisterService<IShell, Shell>();
        registry.RegisterService<IProgressPresenter, Shell>();
        registry.RegisterService<IStartRoutine, DefaultStartup>();
        registry.RegisterService<ISolutionHistory, SolutionHistory>();
        registry.RegisterTransient<ExportSettingsProvider>();
        registry.RegisterTransient<ExportSettingsProviderViewModel>();
        registry.RegisterTransient<WhatsNewViewModel>();
    }

    // ─── IOptionsContributor ──────────────────────────────────────────────

    public void RegisterOptions(IOptionsRegistry registry)
    {
        // The id "Pit.Studio.Export" is the one UnregisterOptions removes, and 2000 is the order
        // value passed for the form.
        registry.RegisterOptionsForm<ExportSettingsProvider>("Pit.Studio.Export", Translations.Export, 2000);
    }

    public void UnregisterOptions(IOptionsRegistry registry)
    {
        registry.UnregisterOptionsForm("Pit.Studio.Export");
    }

    // ─── IMenuContributor (unregister) ────────────────────────────────────

    public void UnregisterMenus(IMenuRegistry registry)
    {
        registry.UnregisterMenu("Pit.Studio.File");
        registry.UnregisterMenu("Pit.Studio.File.New");
        registry.UnregisterMenu("Pit.Studio.File.Open");
        registry.UnregisterMenu("Pit.Studio.File.Open.Solution");
        registry.UnregisterMenu("Pit.Studio.File.CloseSolution");
        registry.UnregisterMenu("Pit.Studio.File.Save");
        registry.UnregisterMenu("Pit.Studio.File.SaveAll");
        registry.UnregisterMenu("Pit.Studio.File.Exit");
        registry.UnregisterMenu("Pit.Studio.File.Export");
        registry.UnregisterMenu("Pit.Studio.File.ExportCurrentProject");
        registry.UnregisterMenu("Pit.Studio.Edit");
        registry.UnregisterMenu("Pit.Studio.Edit.Add");
        registry.UnregisterMenu("Pit.Studio.Edit.Undo");
        registry.UnregisterMenu("Pit.Studio.Edit.Redo");
        registry.UnregisterMenu("Pit.Studio.Edit.Cut");
        registry.UnregisterMenu("Pit.Studio.Edit.Copy");
        registry.UnregisterMenu("Pit.Studio.Edit.Paste");
        registry.UnregisterMenu("Pit.Studio.Edit.Delete");
        registry.UnregisterMenu("Pit.Studio.Edit.SelectAll");
        registry.UnregisterMenu("Pit.Studio.View");
        registry.UnregisterMenu("Pit.Studio.Tools");
        registry.UnregisterMenu("Pit.Studio.Extensions.ManageExtensions");
        registry.UnregisterMenu("Pit.Studio.Help");
        registry.UnregisterMenu("Pit.Studio.Help.OpenLogFile");
        registry.UnregisterMenu("Pit.Studio.Help.OpenDocumentation");
        registry.UnregisterMenu("Pit.Studio.Tools.ImportWebserviceCache");
        registry.UnregisterMenu("Pit.Studio.Tools.Options");
    }

    // ─── IDocumentContributor ─────────────────────────────────────────────

    public void RegisterDocuments(IDocumentRegistry registry)
    {
        // The image editor is registered for every extension in Constants.ImageFileExtensions,
        // which ToArray copies into the array this method takes.
        registry.RegisterEditor<ImageEditor, ImageEditorManager>(
            "Pit.Studio.ImageEditor",
            Constants.ImageFileExtensions.ToArray());
        // WhatsNewOpener.DocumentId is used both here and in UnregisterDocuments, so the two stay
        // in step.
        registry.RegisterDocument<WhatsNewView>(WhatsNewOpener.DocumentId);
    }

    public void UnregisterDocuments(IDocumentRegistry registry)
    {
        registry.UnregisterEditor("Pit.Studio.ImageEditor");
        registry.UnregisterDocument(WhatsNewOpener.DocumentId);
    }

    // ─── ISettingsContributor ─────────────────────────────────────────────

    public void RegisterSettings(ISettingsRegistry registry)
    {
        // Registers the defaults: exports do not continue after an error, and logging timestamps
        // are on.
        registry.RegisterSetting("Export.ContinueOnError", defaultValue: false);
        registry.RegisterSetting("Logging.EnableTimestamp", defaultValue: true);
    }

    public void UnregisterSettings(ISettingsRegistry registry)
    {
        // Removes each setting key registered in RegisterSettings, one call per key.
        registry.UnregisterSettings("Export.ContinueOnError");
        registry.UnregisterSettings("Logging.EnableTimestamp");
    }
}
