using System.Net;
using System.Net.Sockets;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Stubs.InformationService;
using solroFen.Studio.Tests.Core;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Controls.Routes;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor;
using Button = solroFen.Studio.Web.Entities.Button;
using WorkflowEditorDocument = solroFen.Studio.Core.Entities.Workflow.WorkflowEditor;

namespace solroFen.Studio.Tests.Web;

/// <summary>
/// The web workflow editor and the route wizard as far as they run without WPF: the component ties
/// ".swf" to the editor manager, which loads and saves the workflow; the editor's create commands,
/// its toolbox and its edge handles hand the items to the managers of the web routines; the list
/// preview reads the information service through the preview provider; the route wizard page
/// lists the project's endpoints.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class WebWorkflowEditorTests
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

    /// <summary>
    /// A new web project "Shop" with the web workflow editor registered; Main.swf opened in it.
    /// </summary>
    private static async Task<(WebServicesKernel Kernel, WebProject Project, IEditorManager Manager, WorkflowEditorDocument Editor)> OpenMainAsync(string home)
    {
        var kernel = new WebServicesKernel();
        var project = await WebProjectTests.CreateProjectAsync(kernel, home);
        new WorkflowEditorComponent().RegisterDocuments(new ForwardingDocumentRegistry(kernel.Resolve<IEditorRegistry>()));
        var file = WebProjectTests.File(project, "Main.swf");
        var manager = kernel.Resolve<IEditorManagerRepository>().GetDefaultEditorManagerForFile(file);
        var editor = new WorkflowEditorDocument(file);
        await manager.LoadAsync(editor);
        return (kernel, project, manager, editor);
    }

    private static async Task<Workflow> ReopenAsync(IEditorManager manager, FileAsset file)
    {
        var editor = new WorkflowEditorDocument(file);
        await manager.LoadAsync(editor);
        return editor.Workflow!;
    }

    [Fact]
    public async Task OpensMainOfANewProjectInTheWebWorkflowEditor()
    {
        using var home = new TemporaryHome();
        var (_, _, manager, editor) = await OpenMainAsync(home.Path);

        Assert.IsType<WebWorkflowEditorManager>(manager);
        Assert.Equal(WebConstants.Editors.Workflow, manager.Id);
        var list = Assert.IsType<List>(Assert.Single(editor.Workflow!.Items));
        Assert.Equal("ListView", list.Name);
        Assert.False(editor.IsModified);
    }

    /// <summary>
    /// The Create commands of the items of the workflow go to the web item manager at the position
    /// of the mouse; those of the children go to the managers the selected item's view model calls.
    /// Everything is saved by the editor and opened again.
    /// </summary>
    [Fact]
    public async Task CreatesEachItemKindFromItsCommandAndSavesAndReopensThem()
    {
        using var home = new TemporaryHome();
        var (kernel, _, manager, editor) = await OpenMainAsync(home.Path);
        var workflow = editor.Workflow!;
        var items = kernel.Resolve<IWebWorkflowItemManager>();
        var position = new Point(400, 100);

        List<WorkflowItem> created =
        [
            items.CreateEdge(workflow, position), items.CreateRoute(workflow, position), items.CreateAction(workflow, position),
            items.CreateContextMenu(workflow, position), items.CreateListView(workflow, position), items.CreateForm(workflow, position),
            items.CreateTabBar(workflow, position), items.CreateWizard(workflow, position), items.CreateKanbanView(workflow, position),
            items.CreateGanttView(workflow, position), items.CreateMatrixView(workflow, position), items.CreateTimelineView(workflow, position),
            items.CreateSchedulerView(workflow, position), items.CreateRecurrenceView(workflow, position), items.CreateNote(workflow, position)
        ];
        Assert.All(created, item => Assert.Contains(item, workflow.Items));
        Assert.All(created, item => Assert.Equal(position, item.Position));

        var form = created.OfType<Form>().Single();
        var section = kernel.Resolve<IFormManager>().CreateSection(form);
        var tab = kernel.Resolve<ITabBarManager>().CreateTab(created.OfType<TabBar>().Single());
        var page = kernel.Resolve<IWizardManager>().CreatePage(created.OfType<Wizard>().Single());
        var button = kernel.Resolve<IButtonManager>().CreateButton(created.OfType<List>().Single());
        var menuItem = kernel.Resolve<IContextMenuManager>().CreateContextMenuItem(created.OfType<ContextMenu>().Single());
        kernel.Resolve<IRouteManager>().CreateSetter(created.OfType<Route>().Single());
        Assert.Contains(section, form.Sections);
        Assert.True(editor.IsModified);

        manager.Save(editor);
        Assert.False(editor.IsModified);
        var reopened = await ReopenAsync(manager, editor.File);

        // The edges are stored after the other items, so the order is compared by id.
        Assert.Equal(workflow.AllItems.Select(i => (i.GetType(), i.Id, i.Name)).OrderBy(i => i.Id), reopened.AllItems.Select(i => (i.GetType(), i.Id, i.Name)).OrderBy(i => i.Id));
        Assert.Contains(reopened.AllItems, i => i is Tab && i.Id == tab.Id);
        Assert.Contains(reopened.AllItems, i => i is Page && i.Id == page.Id);
        Assert.Contains(reopened.AllItems, i => i is Button && i.Id == button.Id);
        Assert.Contains(reopened.AllItems, i => i is Button && i.Id == menuItem.Id);
        Assert.Single(reopened.Items.OfType<Route>().Single().Setters);
    }

    /// <summary>
    /// Every toolbox entry carries a prototype that the editor adds where it is dropped: the
    /// repository makes the item, the item manager adds it.
    /// </summary>
    [Fact]
    public async Task DropsEachToolboxEntryAsAnItemOfItsKind()
    {
        using var home = new TemporaryHome();
        var (kernel, _, _, editor) = await OpenMainAsync(home.Path);
        var workflow = editor.Workflow!;
        var provider = Activator.CreateInstance(typeof(WorkflowEditorComponent).Assembly.GetType("solroFen.Studio.Web.WorkflowEditor.ToolBoxItemProvider")!, true)!;
        var entries = (IEnumerable<ToolboxItemDefinition>)provider.GetType().GetMethod("CreateToolboxItems", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!.Invoke(provider, null)!;

        var dropped = new List<WorkflowItem>();
        foreach (var entry in entries)
        {
            var result = kernel.Resolve<IWebWorkflowRepository>().LoadWorkflowItem((WorkflowItemData)entry.Prototype!, workflow);
            kernel.Resolve<IWebWorkflowItemManager>().AddItem(result.Item, result.Parent!, new Point(100, 300));
            dropped.Add(result.Item);
        }

        Assert.Equal([typeof(WebEdge), typeof(Route), typeof(ActionView), typeof(ContextMenu), typeof(List), typeof(Form), typeof(TabBar),
            typeof(Wizard), typeof(KanbanView), typeof(GanttView), typeof(MatrixView), typeof(TimelineView), typeof(SchedulerView),
            typeof(RecurrenceView), typeof(Note)], dropped.Select(i => i.GetType()));
        Assert.All(dropped, item => Assert.Contains(item, workflow.Items));
        // The list's prototype column, and the form's section with its field, come along.
        Assert.Equal("Column", dropped.OfType<List>().Single().Columns.Single().Name);
        Assert.Equal("InputField", dropped.OfType<Form>().Single().Sections.Single().Fields.Single().Name);
        // The item has a name of its own next to the list that was there already.
        Assert.NotEqual("ListView", dropped.OfType<List>().Single().Name);
    }

    /// <summary>
    /// What the edge's handles do when its ends are dropped on a list and a form: the ends are
    /// attached, the form follows the list and keeps the chosen display mode; ended on another kind
    /// of view the edge falls back to the reference mode. The edge is saved with its ends.
    /// </summary>
    [Fact]
    public async Task ConnectsAListToAFormWithAnEdge()
    {
        using var home = new TemporaryHome();
        var (kernel, _, manager, editor) = await OpenMainAsync(home.Path);
        var workflow = editor.Workflow!;
        var list = workflow.Items.OfType<List>().Single();
        var items = kernel.Resolve<IWebWorkflowItemManager>();
        var form = items.CreateForm(workflow, new Point(500, 0));
        var kanban = items.CreateKanbanView(workflow, new Point(500, 300));
        var edges = kernel.Resolve<IWebEdgeManager>();

        var edge = items.CreateEdge(workflow, new Point(300, 100));
        edges.SetStartItem(edge, list, new Point(300, 100), new Size(200, 0), new Point(0, 0), new Point(200, 0));
        edges.SetEndItem(edge, form, new Point(300, 100), new Size(200, 0), new Point(0, 0), new Point(200, 0));
        edges.SetDisplayMode(edge, DisplayMode.QuickMenu);
        Assert.Same(form, list.OutgoingItem);
        Assert.Equal(DisplayMode.QuickMenu, edge.DisplayMode);

        var other = items.CreateEdge(workflow, new Point(300, 300));
        edges.SetDisplayMode(other, DisplayMode.QuickMenu);
        edges.SetEndItem(other, kanban);
        Assert.Equal(DisplayMode.Reference, other.DisplayMode);

        manager.Save(editor);
        var reopened = await ReopenAsync(manager, editor.File);
        var loaded = reopened.Items.OfType<WebEdge>().Single(e => e.Id == edge.Id);
        Assert.Equal((list.Id, form.Id, DisplayMode.QuickMenu), (loaded.StartItem.Id, loaded.EndItem.Id, loaded.DisplayMode));
    }

    /// <summary>
    /// What the list's view model asks for its preview: the bound class's entities with the values
    /// of its columns' attributes, at most five, from the information service stand-in.
    /// </summary>
    [Fact]
    public async Task TheListPreviewShowsFiveEntitiesOfTheBoundClass()
    {
        using var home = new TemporaryHome();
        using var server = StartInformationService(home.Path);
        var (kernel, project, _, editor) = await OpenMainAsync(home.Path);
        project.Solution.Settings.WebServiceUrl = server.Url;
        project.Solution.Settings.Username = "studio";
        project.Solution.Settings.Password = "secret";
        var customer = new DomainClass(project.Solution) { Name = "Customer" };
        var name = new DomainAttribute(customer) { Name = "Name" };
        customer.Attributes.Add(name);
        project.Solution.Classes.Add(customer);
        var list = editor.Workflow!.Items.OfType<List>().Single();
        var lists = kernel.Resolve<IListManager>();
        lists.SetClass(list, customer);
        var column = lists.CreateColumns(list, [new ComplexAttribute { Attributes = [name] }]).Single();
        var updated = new TaskCompletionSource<string>();
        kernel.Resolve<IMessageBroker>().Subscribe<PreviewUpdatedMessage>(m => updated.TrySetResult(m.ClassName));
        var previews = kernel.Resolve<IPreviewEntityProvider>();

        await previews.UpdateAttributeRequirementsAsync(list.Binding.Name, list.Columns.Select(c => c.Attribute.ToString()).ToArray());

        Assert.Equal("Customer", await updated.Task.WaitAsync(TimeSpan.FromSeconds(30)));
        var rows = previews.GetPreviewEntities(list.Binding.Name, 5).Select(e => e.Attributes[column.Attribute.ToString()]).ToList();
        Assert.Equal(["Miller Ltd", "Schmidt GmbH", "Rossi S.p.A.", "Weber KG", "Dubois SARL"], rows);
    }

    /// <summary>
    /// The nodes the route wizard's page builds for a project: a workflow lists the views the
    /// filter accepts, a tab bar its tabs, a form is marked; folders and workflows only group and
    /// cannot be chosen. (The page itself starts with the "no target" node, whose text comes from
    /// the WPF contract assembly's resources, so it is not built here.)
    /// </summary>
    [Fact]
    public async Task TheRouteWizardOffersTheViewsTabsAndCockpitsOfTheProject()
    {
        using var home = new TemporaryHome();
        var (kernel, project, manager, editor) = await OpenMainAsync(home.Path);
        var workflow = editor.Workflow!;
        var items = kernel.Resolve<IWebWorkflowItemManager>();
        var tabBar = items.CreateTabBar(workflow, new Point(400, 0));
        var tab = kernel.Resolve<ITabBarManager>().CreateTab(tabBar);
        var form = items.CreateForm(workflow, new Point(400, 300));
        items.CreateNote(workflow, new Point(0, 300));
        manager.Save(editor);
        kernel.Shell.AddTarget = project.Root;
        var cockpit = kernel.Resolve<IFileCreator>().CreateCockpitFile();
        var saved = (await kernel.Resolve<IWebWorkflowRepository>().LoadWorkflowAsync(editor.File))!;

        var main = new WorkflowNodeViewModel(saved, i => i is not List);

        Assert.Equal(("Main", false), (main.Name, main.IsValid));
        Assert.Equal([tabBar.Name, form.Name], main.Items.Select(v => v.Name));
        var views = main.Items.Cast<ViewNodeViewModel>().ToList();
        // A new tab bar comes with a tab of its own.
        Assert.Equal(tabBar.Tabs.Select(t => t.Name), views[0].Items.Select(t => t.Name));
        var tabNode = Assert.IsType<TabNodeViewModel>(views[0].Items.Single(t => t.Name == tab.Name));
        Assert.True(tabNode.IsValid);
        Assert.Equal((false, true), (views[0].IsForm, views[1].IsForm));
        Assert.Equal(cockpit.NameWithoutExtension, new CockpitNodeViewModel(cockpit).Name);
        Assert.False(new FolderNodeViewModel(project.Root).IsValid);
    }

    /// <summary>
    /// The stand-in with its example data and three customers more than its three.
    /// </summary>
    private static InformationServiceStub StartInformationService(string folder)
    {
        var data = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "InformationService.data.json")).Replace(
            """{ "Name": "Rossi S.p.A.", "Revenue": "99.90" }""",
            """{ "Name": "Rossi S.p.A.", "Revenue": "99.90" }, { "Name": "Weber KG" }, { "Name": "Dubois SARL" }, { "Name": "Nowak" }""");
        var path = Path.Combine(folder, "information-service.json");
        File.WriteAllText(path, data);

        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        var server = new InformationServiceStub(StubData.Load(path));
        server.Start(port);
        return server;
    }
}
