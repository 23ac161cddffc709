/*
 * Wires the docking feature into the studio. It maps docking, window, document and workflow-item
 * contracts to their implementations, registers seven commands that forward to an IDockingManager,
 * and builds the Window menu plus a Close entry in the File menu. Until Initialize stores the
 * docking manager, the command handlers do nothing and the can-execute checks return false. Menu
 * visibility predicates read the docking context state (active panel type, document count) that
 * DockingContextManager keeps up to date.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Docking.Resources;
using solroFen.Studio.Core.Docking.Views;

namespace solroFen.Studio.Core.Docking;

public class DockingComponent : IComponent, IServiceContributor, IMenuContributor, ICommandContributor
{
    /// <summary>
    /// Null until Initialize runs; every handler reaches it through ?., so commands issued before
    /// then are silently ignored.
    /// </summary>
    private IDockingManager? _dockingManager;

    public string Name => "Pit.Studio.Docking";

    /// <inheritdoc />
    public void RegisterServices(IServiceRegistry registry)
    {
        // Several contracts map to the same implementation class; whether they resolve to one
        // shared instance depends on the registry's lifetime rules.
        registry.RegisterService<IAvalonDockManager, StudioDockingManager>();
        registry.RegisterService<IDockingManager, StudioDockingManager>();
        registry.RegisterService<IWindowRegistry, WindowManager>();
        registry.RegisterService<IWindowLayoutSerializer, WindowManager>();
        registry.RegisterService<IWindowPresenter, WindowManager>();
        registry.RegisterService<IDocumentPresenter, DocumentManager>();
        registry.RegisterService<IDocumentLayoutSerializer, DocumentManager>();
        registry.RegisterService<IDocumentRegistry, DocumentManager>();
        registry.RegisterService<IWorkflowItemPresenter, WorkflowItemPresenter>();
        registry.RegisterService<DockingContextManager>();
    }

    /// <inheritdoc />
    public void RegisterCommands(ICommandRegistry registry)
    {
        // These ids must match the command ids named in RegisterMenus and UnregisterCommands; only
        // CloseWindow gets a key gesture, Shift+Escape.
        registry.RegisterCommand("Pit.Studio.Float", new Command(Float, CanFloat));
        registry.RegisterCommand("Pit.Studio.FloatAll", new Command(FloatAll));
        registry.RegisterCommand("Pit.Studio.Dock", new Command(Dock, CanDock));
        registry.RegisterCommand("Pit.Studio.DockAsDocument", new Command(DockAsDocument));
        registry.RegisterCommand("Pit.Studio.AutoHide", new Command(AutoHide));
        registry.RegisterCommand("Pit.Studio.CloseWindow", new Command(CloseWindow), "Shift+Escape");
        registry.RegisterCommand("Pit.Studio.CloseFile", new Command(CloseFile, CanCloseFile));
    }

    /// <inheritdoc />
    public void UnregisterCommands(ICommandRegistry registry)
    {
        registry.UnregisterCommand("Pit.Studio.Float");
        registry.UnregisterCommand("Pit.Studio.FloatAll");
        registry.UnregisterCommand("Pit.Studio.Dock");
        registry.UnregisterCommand("Pit.Studio.DockAsDocument");
        registry.UnregisterCommand("Pit.Studio.AutoHide");
        registry.UnregisterCommand("Pit.Studio.CloseWindow");
        registry.UnregisterCommand("Pit.Studio.CloseFile");
    }

    /// <inheritdoc />
    public void RegisterMenus(IMenuRegistry registry)
    {
        // Order value 60 for the parent Window menu; the entries below name it as their parent in
        // the fourth argument and share the group 1_FloatDock, with priorities 0 to 50.
        registry.RegisterParentMenu("Pit.Studio.Window", Translations.MenuWindow, 60);

        registry.RegisterMenu("Pit.Studio.Window.Float", Translations.MenuFloat, "Pit.Studio.Float", "Pit.Studio.Window", null, "1_FloatDock", priority: 0);
        // Shown only when a document is active and more than one is open: with DocumentCount 2 and
        // ActivePanelType Document it appears, and with a single document or an active tool window
        // it is hidden.
        registry.RegisterMenu("Pit.Studio.Window.FloatAll", Translations.MenuFloatAll, "Pit.Studio.FloatAll", "Pit.Studio.Window", null, "1_FloatDock", priority: 10, when: (ctx) => ctx.Docking.ActivePanelType == PanelType.Document && ctx.Docking.DocumentCount > 1);
        registry.RegisterMenu("Pit.Studio.Window.Dock", Translations.MenuDock, "Pit.Studio.Dock", "Pit.Studio.Window", null, "1_FloatDock", priority: 20);
        // DockAsDocument, AutoHide and CloseWindow require ActivePanelType Window; Float and Dock
        // have no predicate and rely on their command's can-execute check.
        registry.RegisterMenu("Pit.Studio.Window.DockAsDocument", Translations.MenuDockAsDocument, "Pit.Studio.DockAsDocument", "Pit.Studio.Window", null, "1_FloatDock", priority: 30, when: (ctx) => ctx.Docking.ActivePanelType == PanelType.Window);
        registry.RegisterMenu("Pit.Studio.Window.AutoHide", Translations.MenuAutoHide, "Pit.Studio.AutoHide", "Pit.Studio.Window", null, "1_FloatDock", priority: 40, when: (ctx) => ctx.Docking.ActivePanelType == PanelType.Window);
        registry.RegisterMenu("Pit.Studio.Window.CloseWindow", Translations.MenuClose, "Pit.Studio.CloseWindow", "Pit.Studio.Window", "CloseIcon", "1_FloatDock", priority: 50, when: (ctx) => ctx.Docking.ActivePanelType == PanelType.Window);

        // Attached to the File menu rather than Window, in its own 2_Close group, with no
        // predicate; enablement comes only from CanCloseFile.
        registry.RegisterMenu("Pit.Studio.Window.CloseFile", Translations.MenuClose, "Pit.Studio.CloseFile", "Pit.Studio.File", null, "2_Close", priority: -10);
    }

    /// <inheritdoc />
    public void UnregisterMenus(IMenuRegistry registry)
    {
        registry.UnregisterMenu("Pit.Studio.Window");
        registry.UnregisterMenu("Pit.Studio.Window.Float");
        registry.UnregisterMenu("Pit.Studio.Window.FloatAll");
        registry.UnregisterMenu("Pit.Studio.Window.Dock");
    }

    /// <summary>
    /// The DockingContextManager argument is discarded; its constructor is where the docking
    /// context event subscriptions are made.
    /// </summary>
    public void Initialize(IDockingManager dockingManager, DockingContextManager _)
    {
        _dockingManager = dockingManager;
    }

    // Dock / Float
    private bool CanDock() => _dockingManager?.CanDock() ?? false;

    private void Dock() => _dockingManager?.Dock();

    private void DockAsDocument() => _dockingManager?.DockAsDocument();

    private bool CanFloat() => _dockingManager?.CanFloat() ?? false;

    private void Float() => _dockingManager?.Float();

    private void FloatAll() => _dockingManager?.FloatAll();

    // AutoHide
    private void AutoHide() => _dockingManager?.AutoHide();

    // Close
    private void CloseWindow() => _dockingManager?.CloseActiveWindow();

    /// <summary>
    /// Acts on the last focused document rather than the active panel, and reports false while no
    /// docking manager is set.
    /// </summary>
    private bool CanCloseFile() => _dockingManager?.CanCloseLastFocusedDocument() ?? false;

    private void CloseFile() => _dockingManager?.CloseLastFocusedDocument();
}
