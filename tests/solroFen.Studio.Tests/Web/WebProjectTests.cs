/*
 * Drives a web project through the services of one WebServicesKernel. Each test makes a solution
 * inside a TemporaryHome folder and creates the project "Shop" through the project manager the
 * registry returns for a ".psproj" name. It then changes files and items through repositories,
 * managers and savers, and reads the result back from disk, sometimes through a second kernel.
 * CreateProjectAsync and File are internal so the workflow editor tests reuse them. Being in the
 * TemporaryHome collection, these tests run one after another with the other tests of that
 * collection, never in parallel with them.
 */
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Tests.Core;
using solroFen.Studio.Tests.InformationService;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using IProjectCreator = solroFen.Studio.Core.Contract.Internal.Services.IProjectCreator;
using IProjectMigrator = solroFen.Studio.Core.Contract.Internal.Services.IProjectMigrator;

namespace solroFen.Studio.Tests.Web;

/// <summary>
/// The web jobs through the services as the components register them: the project type from the
/// project registry, the files through the web repositories, the items through the managers.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class WebProjectTests
{
    /// <summary>
    /// The order matters. The solution is created, made the Workspace's active solution, and handed
    /// to the manager's CreateProjectAsync. Only then is it saved, so the saved file already lists
    /// the new project. Assert.IsType fails the calling test unless the manager returns a
    /// WebProject.
    /// </summary>
    internal static async Task<WebProject> CreateProjectAsync(WebServicesKernel kernel, string location)
    {
        var solutions = kernel.Resolve<ISolutionRepository>();
        var solution = solutions.CreateSolution("Shop", location);
        kernel.Resolve<Workspace>().ActiveSolution = solution;
        // The null-forgiving operator only silences the compiler; a null manager fails at the call
        // on the next line.
        var manager = kernel.Resolve<IProjectRegistryInternal>().GetProjectManagerForProject("Shop.psproj")!;
        var project = await manager.CreateProjectAsync(new ProjectCreationResult { Name = "Shop" }, solution);
        solutions.SaveSolution(solution);
        return Assert.IsType<WebProject>(project);
    }

    /// <summary>
    /// Single throws when no FileAsset of that name exists, or more than one does, so a wrong file
    /// name fails the test at once.
    /// </summary>
    internal static FileAsset File(Project project, string name) => project.AllItems.OfType<FileAsset>().Single(f => f.Name == name);

    [Fact]
    public async Task CreatesAProjectInANewSolutionAndOpensTheSameProjectAgain()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var project = await CreateProjectAsync(kernel, home.Path);
        // The project folder is named after the project and lies inside the solution folder, which
        // is named after the solution: home/Shop/Shop.
        var projectFolder = Path.Combine(home.Path, "Shop", "Shop");
        Assert.True(System.IO.File.Exists(Path.Combine(projectFolder, "Shop.psproj")));
        // The project's Id is its file path relative to the solution folder, built with the
        // platform's separator.
        Assert.Equal(Path.Combine("Shop", "Shop.psproj"), project.Id);
        project.Settings.StartRoute = new Endpoint { WorkflowName = "Main", ViewName = "ListView" };
        project.Settings.PollingInterval = 30;
        // The changed settings are saved before the solution is read again, so the reload can see
        // them.
        kernel.Resolve<ISolutionSaver>().SaveProject(project);

        // The solution's Id is its file path, which is why LoadSolution takes it directly.
        var solution = kernel.Resolve<ISolutionRepository>().LoadSolution(project.Solution.Id)!;

        var loaded = Assert.IsType<WebProject>(Assert.Single(solution.Projects));
        Assert.Equal((project.Id, "Shop", "2024_v2.0.2"), (loaded.Id, loaded.Name, loaded.TargetVersion));
        Assert.Equal((project.Settings.StartRoute, 30), (loaded.Settings.StartRoute, loaded.Settings.PollingInterval));
        // Assert.Same requires MainMenuFile to be the very FileAsset found among the project's
        // items, not another object with the same name.
        Assert.Same(File(loaded, "Menu.smn"), loaded.MainMenuFile);
        var workflow = (await kernel.Resolve<IWebWorkflowRepository>().LoadWorkflowAsync(File(loaded, "Main.swf")))!;
        // A new project's Main.swf holds exactly one item, the list ListView. Its menu holds one
        // item, whose endpoint names the same workflow and view as the start route set above.
        var list = Assert.IsType<List>(Assert.Single(workflow.Items));
        Assert.Equal("ListView", list.Name);
        var menu = await kernel.Resolve<IMenuRepository>().LoadMenuAsync(loaded.MainMenuFile);
        var item = Assert.Single(menu.Items);
        Assert.Equal(new Endpoint { WorkflowName = "Main", ViewName = "ListView" }, item.Endpoint);

        // What validation gets of the project: its files, the workflow, the menu and their items.
        var manager = kernel.Resolve<IProjectRegistryInternal>().GetProjectManagerForProject(loaded.Id)!;
        var entities = (await manager.GetAllProjectEntitiesAsync(loaded)).ToList();
        Assert.Contains(File(loaded, "Main.swf"), entities);
        Assert.Contains(entities, e => e is List { Name: "ListView" });
        Assert.Contains(entities, e => e is MenuItem { Name: "MenuItem" });
    }

    [Fact]
    public async Task AProjectTheCreateProjectRoutineMakesReopensInANewKernelAsAWebProject()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        // Unlike CreateProjectAsync, no solution is made beforehand. The creation result carries
        // the location and the manager, and the creator returns a project whose Solution it made.
        var manager = kernel.Resolve<IProjectRegistryInternal>().GetProjectManagerForProject("Shop.psproj")!;

        var created = await kernel.Resolve<IProjectCreator>().CreateAndOpenProjectAsync(
            new ProjectCreationResult { Name = "Shop", Location = home.Path, ProjectManager = manager });

        // Stamped with the studio's version, the project is no older project that needs an upgrade.
        var solution = new WebServicesKernel().Resolve<ISolutionRepository>().LoadSolution(created!.Solution.Id)!;
        // Loading through a new kernel means the project's kind comes from the files on disk. A
        // project that cannot be read as a web project would come back as a FaultyProject, as the
        // migration test shows.
        var project = Assert.IsType<WebProject>(Assert.Single(solution.Projects));
        Assert.Contains(project.AllItems.OfType<FileAsset>(), f => f.Name == "Main.swf");
    }

    [Fact]
    public async Task CreatesFilesAndItemsThatComeBackAfterSavingAndUndoesTheLastChange()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var project = await CreateProjectAsync(kernel, home.Path);
        // The class is added to the solution's Classes because the loaded form's Binding is
        // checked with Assert.Same against this very instance.
        var customer = new DomainClass(project.Solution) { Name = "Customer" };
        var name = new DomainAttribute(customer) { Name = "Name" };
        customer.Attributes.Add(name);
        project.Solution.Classes.Add(customer);

        // IFileCreator puts new files under the shell's AddTarget, here the project root. The
        // names asserted below are the defaults it gives.
        kernel.Shell.AddTarget = project.Root;
        var files = kernel.Resolve<IFileCreator>();
        var cockpitFile = files.CreateCockpitFile();
        var menuFile = files.CreateMenuFile();
        var htmlFile = files.CreateHtmlFile();
        var file = files.CreateWorkflowFile();
        // Cockpit.scp, Landing Page.html and Workflow.swf are compared by full name; the menu file
        // is only checked for its .smn extension.
        Assert.Equal(("Cockpit.scp", ".smn", "Landing Page.html", "Workflow.swf"),
            (cockpitFile.Name, Path.GetExtension(menuFile.Name), htmlFile.Name, file.Name));
        Assert.NotNull(await kernel.Resolve<ICockpitRepository>().LoadCockpitAsync(cockpitFile));
        Assert.Empty((await kernel.Resolve<IMenuRepository>().LoadMenuAsync(menuFile)).Items);
        var workflows = kernel.Resolve<IWebWorkflowRepository>();
        var workflow = (await workflows.LoadWorkflowAsync(file))!;

        var forms = kernel.Resolve<IFormManager>();
        var form = forms.CreateForm(workflow, new Point(0, 0));
        forms.SetClass(form, customer);
        var section = forms.CreateSection(form);
        // The ComplexAttribute wraps the one attribute Name, and the field made from it must keep
        // that attribute after the round trip.
        forms.CreateFields(section, [new ComplexAttribute { Attributes = [name] }]);
        var tabs = kernel.Resolve<ITabBarManager>();
        tabs.CreateTab(tabs.CreateTabBar(workflow, new Point(300, 0)));
        var routes = kernel.Resolve<IRouteManager>();
        var route = routes.CreateRoute(workflow, new Point(0, 300));
        routes.CreateSetter(route);
        var edge = kernel.Resolve<IWebEdgeManager>().CreateEdge(form, route);

        workflows.SaveWorkflow(workflow, file);
        var loaded = (await workflows.LoadWorkflowAsync(file))!;

        // Type, Id and Name of every item must survive saving and loading in the same order. The
        // edge is created last, so it already sits after the other items and the lists can be
        // compared without sorting.
        Assert.Equal(workflow.AllItems.Select(i => (i.GetType(), i.Id, i.Name)), loaded.AllItems.Select(i => (i.GetType(), i.Id, i.Name)));
        var loadedForm = loaded.Items.OfType<Form>().Single();
        Assert.Same(customer, loadedForm.Binding);
        // Index 1 is the section added by CreateSection, so the form already has a section at
        // index 0. The field made from Name is the last in it.
        Assert.Equal([name], loadedForm.Sections[1].Fields.Last().Attribute!.Attributes);
        Assert.Equal(2, loaded.Items.OfType<TabBar>().Single().Tabs.Count);
        Assert.Single(loaded.Items.OfType<Route>().Single().Setters);
        var loadedEdge = loaded.Items.OfType<WebEdge>().Single();
        Assert.Equal((loadedForm, loaded.Items.OfType<Route>().Single()), (loadedEdge.StartItem, loadedEdge.EndItem));

        // One Undo reverts only the last change, the edge. The route keeps the setter that was
        // made before it.
        workflow.UndoManager.Undo();
        Assert.DoesNotContain(edge, workflow.Items);
        Assert.Single(route.Setters);
    }

    [Fact]
    public async Task RenamingAWorkflowFileRewritesEveryEndpointThatPointsToIt()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var project = await CreateProjectAsync(kernel, home.Path);
        // The same Endpoint Main/ListView ends up in four places: the start route, the new
        // project's menu (which already points there), a route in a new workflow and a tile in a
        // cockpit. All four must follow the rename.
        var main = new Endpoint { WorkflowName = "Main", ViewName = "ListView" };
        project.Settings.StartRoute = main;
        kernel.Shell.AddTarget = project.Root;
        var files = kernel.Resolve<IFileCreator>();
        var workflowFile = files.CreateWorkflowFile();
        var workflows = kernel.Resolve<IWebWorkflowRepository>();
        var workflow = (await workflows.LoadWorkflowAsync(workflowFile))!;
        var routes = kernel.Resolve<IRouteManager>();
        routes.SetEndpoint(routes.CreateRoute(workflow, new Point(0, 0)), main);
        workflows.SaveWorkflow(workflow, workflowFile);
        var cockpitFile = files.CreateCockpitFile();
        var cockpits = kernel.Resolve<ICockpitRepository>();
        var cockpit = await cockpits.LoadCockpitAsync(cockpitFile);
        var cockpitItems = kernel.Resolve<ICockpitItemManager>();
        // A new tile group comes with exactly one tile, and that tile's action gets the endpoint.
        cockpitItems.CreateTileGroup(cockpit).Tiles.Single().Action.Endpoint = main;
        cockpits.SaveCockpit(cockpit, cockpitFile);

        // Rename returns true once the file is renamed. The four workflow names are then read
        // until they change, rather than once.
        Assert.True(kernel.Resolve<ISolutionItemManager>().Rename(File(project, "Main.swf"), "Start.swf"));

        async Task<string[]> WorkflowNamesAsync() =>
        [
            project.Settings.StartRoute.WorkflowName,
            (await kernel.Resolve<IMenuRepository>().LoadMenuAsync(project.MainMenuFile)).Items.Single().Endpoint.WorkflowName,
            (await workflows.LoadWorkflowAsync(workflowFile))!.Items.OfType<Route>().Single().Endpoint.WorkflowName,
            (await cockpits.LoadCockpitAsync(cockpitFile)).Widgets.OfType<TileGroup>().Single().Tiles.Single().Action.Endpoint.WorkflowName
        ];
        // The files are rewritten in the background; one read while it is being written counts as not yet.
        string[] names = [];
        // 100 rounds of 50 ms give the rewrite about five seconds. The loop stops early once all
        // four names read Start; if they never do, the Assert.Equal below shows the last values
        // read.
        for (var i = 0; i < 100 && !names.SequenceEqual(["Start", "Start", "Start", "Start"]); i++)
        {
            await Task.Delay(50);
            try { names = await WorkflowNamesAsync(); }
            catch (Exception) { names = []; }
        }

        Assert.Equal(["Start", "Start", "Start", "Start"], names);
        // The rename reaches the disk as well: Start.swf exists in the project folder.
        Assert.True(System.IO.File.Exists(Path.Combine(home.Path, "Shop", "Shop", "Start.swf")));
    }

    [Fact]
    public void AProjectFileOlderThan12IsMigratedToPsprojAndStaysInTheSolution()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var solutions = kernel.Resolve<ISolutionRepository>();
        var solution = solutions.CreateSolution("Shop", home.Path);
        var solutionFolder = Path.GetDirectoryName(solution.Id)!;
        Directory.CreateDirectory(Path.Combine(solutionFolder, "Old"));
        // The project file uses the older .wfp format with version 1.1. ExportDirectory is set so
        // the test can check that the migration carries it over.
        System.IO.File.WriteAllText(Path.Combine(solutionFolder, "Old", "Old.wfp"), """{"Version":"1.1","ExportDirectory":"out"}""");
        // The project is added as a plain Project under its relative path so the saved solution
        // lists it. Loading then yields a FaultyProject marked NeedsUpgrade.
        solution.Projects.Add(new Project(Path.Combine("Old", "Old.wfp"), "Old", solution));
        solutions.SaveSolution(solution);

        solution = solutions.LoadSolution(solution.Id)!;
        var faulty = Assert.IsType<FaultyProject>(Assert.Single(solution.Projects));
        Assert.Equal(FaultState.NeedsUpgrade, faulty.FaultState);

        // MigrateProject swaps the entry in the same Solution object. The .wfp file disappears,
        // and a .psproj with the same base name takes its place, both in memory and after the
        // reload below.
        kernel.Resolve<IProjectMigrator>().MigrateProject(faulty);

        Assert.False(System.IO.File.Exists(Path.Combine(solutionFolder, "Old", "Old.wfp")));
        var migrated = Assert.IsType<WebProject>(Assert.Single(solution.Projects));
        Assert.Equal((Path.Combine("Old", "Old.psproj"), "out"), (migrated.Id, migrated.ExportDirectory));
        var reloaded = Assert.IsType<WebProject>(Assert.Single(solutions.LoadSolution(solution.Id)!.Projects));
        Assert.Equal(migrated.Id, reloaded.Id);
    }

    [Fact]
    public async Task ANewDataSourceIsSavedWithTheSolution()
    {
        using var home = new TemporaryHome();
        // The server is disposed at the end of the test together with the home folder.
        using var server = StubServer.Start();
        var kernel = new WebServicesKernel();
        var solution = (await CreateProjectAsync(kernel, home.Path)).Solution;

        // Changing the web service sets the URL and credentials on the solution's settings.
        // SaveSolution then writes them, and the reload must return all three.
        await kernel.Resolve<IWebserviceChanger>().ChangeWebserviceAsync(server.Url, "studio", "secret");
        kernel.Resolve<ISolutionSaver>().SaveSolution(solution);

        var loaded = kernel.Resolve<ISolutionRepository>().LoadSolution(solution.Id)!;
        Assert.Equal((server.Url, "studio", "secret"), (loaded.Settings.WebServiceUrl, loaded.Settings.Username, loaded.Settings.Password));
    }

    [Fact]
    public async Task SaveAllLeavesAProjectWhoseFolderIsGoneAsItIs()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var project = await CreateProjectAsync(kernel, home.Path);
        var projectFolder = Path.Combine(home.Path, "Shop", "Shop");
        // With the project folder deleted, the next load yields a FaultyProject in place of the
        // web project.
        Directory.Delete(projectFolder, true);
        var solution = kernel.Resolve<ISolutionRepository>().LoadSolution(project.Solution.Id)!;
        Assert.IsType<FaultyProject>(Assert.Single(solution.Projects));
        // The solution is marked modified before saving. Afterwards the folder must still be
        // missing and the reload must still hold the one FaultyProject, so saving neither
        // recreates the project nor drops it.
        solution.IsModified = true;

        kernel.Resolve<ISolutionSaver>().SaveSolution(solution);

        Assert.False(Directory.Exists(projectFolder));
        Assert.IsType<FaultyProject>(Assert.Single(kernel.Resolve<ISolutionRepository>().LoadSolution(solution.Id)!.Projects));
    }
}
