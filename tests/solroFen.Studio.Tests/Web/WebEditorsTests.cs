using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.TextEditor;
using solroFen.Studio.Tests.Core;
using solroFen.Studio.Web.CockpitEditor;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Properties;
using solroFen.Studio.Web.HtmlEditor;
using solroFen.Studio.Web.MenuEditor;
using solroFen.Studio.Web.ProjectManagement;
using CockpitEditorDocument = solroFen.Studio.Web.Entities.CockpitEditor;
using MenuEditorDocument = solroFen.Studio.Web.Entities.MenuEditor;

namespace solroFen.Studio.Tests.Web;

/// <summary>
/// The web editors as far as they run without WPF: the components tie the file kinds to their
/// editor managers, which load and save the documents; the editors' create commands hand the items
/// to the managers of the web routines; the project settings window edits the project through its
/// view model.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class WebEditorsTests
{
    /// <summary>
    /// Test stand-in for the docking layer's document registry, which hands editors on to the
    /// editor registry.
    /// </summary>
    private class ForwardingDocumentRegistry(IEditorRegistry editors) : IDocumentRegistry
    {
        public void RegisterEditor<TEditor, TEditorManager>(string id, params string[] supportedFileExtensions)
            where TEditor : Editor
            where TEditorManager : IEditorManager => editors.RegisterEditor<TEditor, TEditorManager>(id, supportedFileExtensions);
        public void UnregisterEditor(string id) => editors.UnregisterEditor(id);
        public void RegisterDocument<T>(string id) where T : class { }
        public void UnregisterDocument(string id) { }
    }

    private static async Task<(WebServicesKernel Kernel, WebProject Project)> CreateAsync(string home)
    {
        var kernel = new WebServicesKernel();
        var project = await WebProjectTests.CreateProjectAsync(kernel, home);
        kernel.Shell.AddTarget = project.Root;
        return (kernel, project);
    }

    /// <summary>
    /// Registered after the new file was made: the file creator opens it, and opening creates the
    /// editor's WPF view.
    /// </summary>
    private static IEditorManagerRepository Register(WebServicesKernel kernel, IDocumentContributor component)
    {
        component.RegisterDocuments(new ForwardingDocumentRegistry(kernel.Resolve<IEditorRegistry>()));
        return kernel.Resolve<IEditorManagerRepository>();
    }

    [Fact]
    public async Task DesignsACockpitInTheCockpitEditorAndOpensItAgain()
    {
        using var home = new TemporaryHome();
        var (kernel, _) = await CreateAsync(home.Path);
        var file = kernel.Resolve<IFileCreator>().CreateCockpitFile();
        var manager = Register(kernel, new CockpitEditorComponent()).GetDefaultEditorManagerForFile(file);
        Assert.Equal(WebConstants.Editors.Cockpit, manager.Id);
        var editor = new CockpitEditorDocument(file);
        await manager.LoadAsync(editor);
        var cockpit = editor.Cockpit;

        // What the editor's create commands hand to the item manager.
        var items = kernel.Resolve<ICockpitItemManager>();
        items.CreateTeaser(cockpit);
        items.CreateTile(items.CreateTileGroup(cockpit));
        items.CreateClassSegment(items.CreateClassChart(cockpit));
        items.CreateDonutSegment(items.CreateDonutChart(cockpit));
        items.CreateButton(items.CreateNumericValueChart(cockpit));
        Assert.True(editor.IsModified);
        manager.Save(editor);
        Assert.False(editor.IsModified);

        var reopened = new CockpitEditorDocument(file);
        await manager.LoadAsync(reopened);
        Assert.NotNull(reopened.Cockpit.Teaser);
        Assert.Equal(cockpit.AllItems.Select(i => (i.GetType(), i.Name)), reopened.Cockpit.AllItems.Select(i => (i.GetType(), i.Name)));
        Assert.Equal([typeof(TileGroup), typeof(ClassChart), typeof(DonutChart), typeof(NumericValueChart)], reopened.Cockpit.Widgets.Select(w => w.GetType()));
        Assert.Single(reopened.Cockpit.Widgets.OfType<NumericValueChart>().Single().Buttons);
    }

    /// <summary>
    /// A widget dragged to another place in the cockpit editor (the editor moves it in the model)
    /// still reports its edits, so the document counts as changed.
    /// </summary>
    [Fact]
    public async Task AWidgetMovedInTheCockpitEditorStillMarksTheDocumentChanged()
    {
        using var home = new TemporaryHome();
        var (kernel, _) = await CreateAsync(home.Path);
        var file = kernel.Resolve<IFileCreator>().CreateCockpitFile();
        var manager = Register(kernel, new CockpitEditorComponent()).GetDefaultEditorManagerForFile(file);
        var editor = new CockpitEditorDocument(file);
        await manager.LoadAsync(editor);
        var items = kernel.Resolve<ICockpitItemManager>();
        items.CreateTileGroup(editor.Cockpit);
        var chart = items.CreateDonutChart(editor.Cockpit);
        editor.Cockpit.Widgets.Move(1, 0);
        manager.Save(editor);

        chart.Width = 6;

        Assert.True(editor.IsModified);
    }

    [Fact]
    public async Task DesignsAMenuWithFiltersRolesAndAMovedEntryAndOpensItAgain()
    {
        using var home = new TemporaryHome();
        var (kernel, _) = await CreateAsync(home.Path);
        var file = kernel.Resolve<IFileCreator>().CreateMenuFile();
        var manager = Register(kernel, new MenuEditorComponent()).GetDefaultEditorManagerForFile(file);
        Assert.Equal(WebConstants.Editors.Menu, manager.Id);
        var editor = new MenuEditorDocument(file);
        await manager.LoadAsync(editor);
        var menu = editor.Menu;

        var items = kernel.Resolve<IMenuItemManager>();
        var orders = items.CreateMenuItem(menu);
        var open = items.CreateMenuItem(orders);
        items.CreateFilter(orders.Action).FilterFile = "open.cs";
        items.CreateUserRole(orders).Name = "Sales";
        // A nested entry dropped on the root of the tree: the editor moves it in the model.
        orders.Children.Remove(open);
        menu.Items.Insert(0, open);
        Assert.True(editor.IsModified);
        manager.Save(editor);

        var reopened = new MenuEditorDocument(file);
        await manager.LoadAsync(reopened);
        Assert.Equal([open.Name, orders.Name], reopened.Menu.Items.Select(i => i.Name));
        var loaded = reopened.Menu.Items[1];
        Assert.Empty(loaded.Children);
        Assert.Equal("open.cs", Assert.Single(loaded.Filters).FilterFile);
        Assert.Equal("Sales", Assert.Single(loaded.UserRoles).Name);
    }

    [Fact]
    public async Task AddsALandingPageByItsCommandEditsItInTheHtmlEditorAndSavesIt()
    {
        using var home = new TemporaryHome();
        var component = new HtmlEditorComponent();
        var (kernel, project) = await CreateAsync(home.Path);
        component.Initialize(kernel.Resolve<IFileCreator>());
        component.RegisterCommands(kernel.Resolve<ICommandRegistry>());

        kernel.Resolve<ICommandManager>().GetCommand("Pit.Studio.Project.AddNewHtmlFile")!.Command.Execute(null);

        var file = project.AllItems.OfType<FileAsset>().Single(f => f.Name.EndsWith(".html"));
        // The file is a landing page of the project (routes target it, the export writes it), kept
        // in the project file.
        var page = Assert.Single(project.LandingPages);
        Assert.Equal(("Landing Page", file), (page.Name, page.HtmlFile));
        kernel.Resolve<ISolutionSaver>().SaveProject(project);
        var loaded = Assert.IsType<WebProject>(Assert.Single(kernel.Resolve<ISolutionRepository>().LoadSolution(project.Solution.Id)!.Projects));
        Assert.Equal(("Landing Page", file.Id), (loaded.LandingPages.Single().Name, loaded.LandingPages.Single().HtmlFile?.Id));

        var editors = Register(kernel, component);
        var manager = editors.GetDefaultEditorManagerForFile(file);
        // The layout of open documents finds the editor again by the manager's id.
        Assert.Same(manager.GetType(), editors.GetEditorManagerForId(manager.Id).GetType());
        var editor = new TextEditor(file);
        await manager.LoadAsync(editor);
        Assert.False(editor.IsModified);

        editor.Text = "<h1>Welcome</h1>";
        Assert.True(editor.IsModified);
        manager.Save(editor);
        Assert.False(editor.IsModified);

        var reopened = new TextEditor(file);
        await manager.LoadAsync(reopened);
        Assert.Equal("<h1>Welcome</h1>", reopened.Text);
    }

    /// <summary>
    /// The mode choosers of the button, tile, menu-item and route inspectors (WPF view models)
    /// describe each mode by the display name of the mode's name, as here: one entry per mode,
    /// however many names the enum gives it, each with a display name of its own.
    /// </summary>
    [Fact]
    public void TheModeChoosersOfferEachModeOnceWithItsDisplayName()
    {
        static void AssertChooser<T>() where T : struct, Enum
        {
            var chooser = new EnumViewModel<T>(m => new EnumItem<T> { Value = m, Description = EnumValueDisplayNames.ResourceManager.GetString(m.GetDeclaredName()) });
            Assert.Equal(Enum.GetValues<T>().Distinct(), chooser.Items.Select(i => i.Value));
            Assert.All(chooser.Items, i => Assert.NotNull(i.Description));
            Assert.Equal(chooser.Items.Count, chooser.Items.Select(i => i.Description).Distinct().Count());
        }

        AssertChooser<RouteMode>();
        AssertChooser<ActionMode>();
        AssertChooser<DisplayMode>();
    }

    [Fact]
    public async Task EditsTheSurfaceSettingsOfTheProjectAndKeepsThemAfterSaving()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var project = await WebProjectTests.CreateProjectAsync(kernel, home.Path);
        var solution = project.Solution;

        // The view model the project's settings window shows.
        var settings = kernel.Kernel.Resolve<SurfaceSettingsViewModel>(project);
        settings.Apply();
        Assert.False(solution.IsModified);

        settings.NotificationType = NotificationType.Dialog;
        settings.ToastTimeout = 3;
        settings.LogoWidth = 200;
        settings.LogoHeight = 40;
        Assert.Equal(10, project.Settings.ToastTimeout);
        settings.Apply();
        Assert.True(solution.IsModified);
        kernel.Resolve<ISolutionSaver>().SaveProject(project);

        var loaded = Assert.IsType<WebProject>(Assert.Single(kernel.Resolve<ISolutionRepository>().LoadSolution(solution.Id)!.Projects));
        Assert.Equal((NotificationType.Dialog, 3, 200, 40),
            (loaded.Settings.NotificationType, loaded.Settings.ToastTimeout, loaded.Settings.NavbarLogo.Width, loaded.Settings.NavbarLogo.Height));
    }

    [Fact]
    public async Task ADeletedDonutSegmentIsGoneFromTheSavedCockpit()
    {
        using var home = new TemporaryHome();
        var (kernel, _) = await CreateAsync(home.Path);
        var file = kernel.Resolve<IFileCreator>().CreateCockpitFile();
        var manager = Register(kernel, new CockpitEditorComponent()).GetDefaultEditorManagerForFile(file);
        var editor = new CockpitEditorDocument(file);
        await manager.LoadAsync(editor);
        var cockpit = editor.Cockpit;
        var items = kernel.Resolve<ICockpitItemManager>();
        var chart = items.CreateDonutChart(cockpit);
        var kept = items.CreateDonutSegment(chart);
        var deleted = items.CreateDonutSegment(chart);

        // What the editor's Delete hands to the item manager for a selected segment.
        items.Remove(cockpit, deleted);
        manager.Save(editor);

        Assert.Equal([kept], chart.Segments);
        var reopened = new CockpitEditorDocument(file);
        await manager.LoadAsync(reopened);
        Assert.Single(reopened.Cockpit.Widgets.OfType<DonutChart>().Single().Segments);
    }
}
