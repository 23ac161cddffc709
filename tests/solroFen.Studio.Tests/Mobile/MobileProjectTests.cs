/*
 * Exercises the mobile project type through a mobile kernel over a temporary home. The tests
 * create a project in a new solution and reload it, and build workflows with the step managers and
 * round-trip them through their files. They check that routes and the start route follow renames
 * of files and items, and that the locator follows edges and routes across workflows. One test
 * loads a workflow written in older formats. CreateProjectAsync makes solution Shop, marks it
 * active, creates the project through the manager the registry returns for Shop.pmproj, and saves
 * the solution. Because renames finish in the background, those tests poll with WaitUntil.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Tests.Core;
using IDomainManager = solroFen.Studio.Core.Contract.Internal.Services.IDomainManager;

namespace solroFen.Studio.Tests.Mobile;

/// <summary>
/// The mobile jobs through the services as the components register them: the project type from
/// the project registry, the workflow files through the mobile repository, the steps through the
/// step managers.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class MobileProjectTests
{
    /// <summary>
    /// IsType fails the test unless the registry's manager created a MobileProject, and returns it
    /// with that type.
    /// </summary>
    private static async Task<MobileProject> CreateProjectAsync(MobileServicesKernel kernel, string location)
    {
        var solutions = kernel.Resolve<ISolutionRepository>();
        var solution = solutions.CreateSolution("Shop", location);
        kernel.Resolve<Workspace>().ActiveSolution = solution;
        var manager = kernel.Resolve<IProjectRegistryInternal>().GetProjectManagerForProject("Shop.pmproj")!;
        var project = await manager.CreateProjectAsync(new ProjectCreationResult { Name = "Shop" }, solution);
        solutions.SaveSolution(solution);
        return Assert.IsType<MobileProject>(project);
    }

    /// <summary>
    /// This helper hides System.IO.File inside the class, which is why file system calls below are
    /// written out in full. Single requires exactly one file asset with that name.
    /// </summary>
    private static FileAsset File(Project project, string name) => project.AllItems.OfType<FileAsset>().Single(f => f.Name == name);

    /// <summary>
    /// Renames are handled asynchronously; a file read while it is being written counts as not yet.
    /// </summary>
    private static async Task WaitUntil(Func<bool> condition)
    {
        // Any exception from the condition counts as false, for example a read that hits a file
        // while it is being written.
        bool Holds()
        {
            try { return condition(); }
            catch (Exception) { return false; }
        }

        // Polls at most 100 times with 50 ms between tries, about five seconds in all. It then
        // checks once more, so a timeout fails as an assertion.
        for (var i = 0; i < 100 && !Holds(); i++)
            await Task.Delay(50);
        Assert.True(Holds());
    }

    [Fact]
    public async Task CreatesAProjectInANewSolutionAndOpensTheSameProjectAgain()
    {
        using var home = new TemporaryHome();
        var kernel = new MobileServicesKernel();
        var project = await CreateProjectAsync(kernel, home.Path);
        var workflows = kernel.Resolve<IMobileWorkflowRepository>();

        // The solution gets the folder home/Shop, and the project gets a folder Shop inside it.
        // The project id is Shop/Shop.pmproj, its file path below the solution's folder.
        var projectFolder = Path.Combine(home.Path, "Shop", "Shop");
        Assert.True(System.IO.File.Exists(Path.Combine(projectFolder, "Shop.pmproj")));
        Assert.True(System.IO.File.Exists(Path.Combine(projectFolder, "Main.mwf")));
        Assert.Equal(Path.Combine("Shop", "Shop.pmproj"), project.Id);
        var created = (await workflows.LoadWorkflowAsync(File(project, "Main.mwf")))!;
        // The template Main workflow holds a single tile group, named and titled Start, with one
        // tile named Tile.
        var tileGroup = Assert.IsType<TileGroup>(Assert.Single(created.Items));
        Assert.Equal(("Start", "Start"), (tileGroup.Name, tileGroup.Title));
        Assert.Equal("Tile", Assert.Single(tileGroup.Tiles).Name);

        // The project loaded again through the solution repository must match the created one in
        // id and name. Its start route must point at the Start view of Main, and it must hold the
        // default timeouts 7 and 120.
        var solution = kernel.Resolve<ISolutionRepository>().LoadSolution(project.Solution.Id)!;

        var loaded = Assert.IsType<MobileProject>(Assert.Single(solution.Projects));
        Assert.Equal((project.Id, "Shop"), (loaded.Id, loaded.Name));
        Assert.Equal(("Main", "Start", true), (loaded.StartRoute.WorkflowName, loaded.StartRoute.ItemName, loaded.StartRoute.PointsToView));
        Assert.Equal((7, 120), (loaded.LoadProcessTimeout, loaded.SyncDatabaseTimeout));
        var workflow = (await workflows.LoadWorkflowAsync(File(loaded, "Main.mwf")))!;
        Assert.Equal(created.Id, workflow.Id);
        // Items are compared as type, id and name in sequence, so the reload must keep both the
        // content and the order.
        Assert.Equal(created.AllItems.Select(i => (i.GetType(), i.Id, i.Name)), workflow.AllItems.Select(i => (i.GetType(), i.Id, i.Name)));
        // The template has no edges, and loading adds none.
        Assert.Empty(workflow.Items.OfType<IEdge>());

        // What validation gets of the project: its files and the items of its workflows.
        var manager = kernel.Resolve<IProjectRegistryInternal>().GetProjectManagerForProject(loaded.Id)!;
        var entities = (await manager.GetAllProjectEntitiesAsync(loaded)).ToList();
        Assert.Contains(File(loaded, "Main.mwf"), entities);
        Assert.Equal(workflow.AllItems.Select(i => i.Id), entities.OfType<WorkflowItem>().Select(i => i.Id));
    }

    [Fact]
    public async Task AddsAWorkflowWithStepsThatComeBackAfterSavingAndUndoesTheLastStep()
    {
        using var home = new TemporaryHome();
        var kernel = new MobileServicesKernel();
        var project = await CreateProjectAsync(kernel, home.Path);
        var customer = new DomainClass(project.Solution) { Name = "Customer" };
        var name = new DomainAttribute(customer) { Name = "Name" };
        customer.Attributes.Add(name);
        project.Solution.Classes.Add(customer);

        // AddNewWorkflowFile places the file under the shell's AddTarget and gives it the default
        // name Workflow.mwf.
        kernel.Shell.AddTarget = project.Root;
        var file = kernel.Resolve<IFileCreator>().AddNewWorkflowFile()!;
        Assert.Equal("Workflow.mwf", file.Name);
        var workflows = kernel.Resolve<IMobileWorkflowRepository>();
        var workflow = (await workflows.LoadWorkflowAsync(file))!;

        // The steps come from their managers: a list, a grid, a FindEntity bound to Customer, and
        // a form bound to Customer whose single field shows Name. An If follows, whose first case
        // leads to the list and second to the form.
        var list = kernel.Resolve<IListManager>().CreateList(workflow, new Point(0, 0));
        kernel.Resolve<IGridManager>().CreateGrid(workflow, new Point(0, 400));
        var finder = kernel.Resolve<IFindEntityManager>();
        var find = finder.CreateFindEntity(workflow, new Point(0, 200))!;
        finder.SetClass(find, customer);
        var forms = kernel.Resolve<IFormManager>();
        var form = forms.CreateForm(workflow, new Point(300, 200))!;
        forms.SetClass(form, customer);
        forms.SetAttribute(form.Fields.Single(), new ComplexAttribute { Attributes = [name] });
        var @if = kernel.Resolve<IIfManager>().CreateIf(workflow, new Point(300, 0))!;
        var controlEdges = kernel.Resolve<IControlEdgeManager>();
        controlEdges.CreateEdge(@if.Cases[0], list);
        controlEdges.CreateEdge(@if.Cases[1], form);
        // The data edge joins the FindEntity's only output to the form's only input. It is the
        // last step, so the single undo at the end removes it and leaves the two control edges.
        var dataEdge = kernel.Resolve<IDataEdgeManager>().CreateDataEdge(find.Outputs.Single(), form.Inputs.Single())!;

        // Loading the saved file gives a separate workflow. Its items are compared with the
        // original by type, id and name, and its references are checked by identity within the
        // loaded copy.
        workflows.SaveWorkflow(workflow, file);
        var loaded = (await workflows.LoadWorkflowAsync(file))!;

        Assert.Equal(workflow.AllItems.Select(i => (i.GetType(), i.Id, i.Name)), loaded.AllItems.Select(i => (i.GetType(), i.Id, i.Name)));
        var loadedForm = loaded.Items.OfType<Form>().Single();
        // The form's binding resolves to the same Customer object the solution holds.
        Assert.Same(customer, loadedForm.Binding);
        Assert.Equal([name], loadedForm.Fields.Single().Attribute!.Attributes);
        var loadedGrid = loaded.Items.OfType<Grid>().Single();
        // The grid's only layout is its active one, and its cell's position refers to that same
        // layout object.
        Assert.Same(loadedGrid.Layouts.Single(), loadedGrid.ActiveLayout);
        Assert.Same(loadedGrid.ActiveLayout, loadedGrid.Cells.Single().Positions.Single().Layout);
        var loadedIf = loaded.Items.OfType<If>().Single();
        Assert.Same(loaded.Items.OfType<List>().Single(), loadedIf.Cases[0].OutgoingControlItem);
        Assert.Same(loadedForm, loadedIf.Cases[1].OutgoingControlItem);
        var loadedDataEdge = loaded.Items.OfType<DataEdge>().Single();
        Assert.Same(loaded.Items.OfType<FindEntity>().Single(), loadedDataEdge.StartItem);
        // Both ends of the loaded data edge are entity ports.
        Assert.Equal((PortType.Entity, PortType.Entity), (loadedDataEdge.StartPort!.Type, loadedDataEdge.EndPort!.Type));
        Assert.Same(loadedForm.Inputs.Single(), loadedDataEdge.EndPort);

        // Undo acts on the original workflow, not on the loaded copy.
        workflow.UndoManager.Undo();
        Assert.DoesNotContain(dataEdge, workflow.Items);
        Assert.Equal(2, workflow.Items.OfType<ControlEdge>().Count());
    }

    [Fact]
    public async Task RenamingAWorkflowFileRewritesTheRoutesToItAndRemovingAnAttributeClearsItsFields()
    {
        using var home = new TemporaryHome();
        var kernel = new MobileServicesKernel();
        var project = await CreateProjectAsync(kernel, home.Path);
        var workflows = kernel.Resolve<IMobileWorkflowRepository>();
        var workspace = kernel.Resolve<Workspace>();
        // Orders is created, and Main gets a route to Orders:List. Main is then saved and, at this
        // point, is not open in an editor.
        var orders = workflows.CreateWorkflowFile("Orders", project.Root)!;
        var main = File(project, "Main.mwf");
        var mainWorkflow = (await workflows.LoadWorkflowAsync(main))!;
        var routes = kernel.Resolve<IRouteManager>();
        var route = routes.CreateRoute(mainWorkflow, new Point(200, 0));
        await routes.SetEndpointAsync(route, new Endpoint { WorkflowName = "Orders", ItemName = "List" });
        workflows.SaveWorkflow(mainWorkflow, main);

        // Orders is open in an editor, with a field bound to the attribute that is removed.
        var customer = new DomainClass(project.Solution) { Name = "Customer" };
        var name = new DomainAttribute(customer) { Name = "Name" };
        customer.Attributes.Add(name);
        project.Solution.Classes.Add(customer);
        var ordersWorkflow = (await workflows.LoadWorkflowAsync(orders))!;
        var form = kernel.Resolve<IFormManager>().CreateForm(ordersWorkflow, new Point(0, 0))!;
        // The field's attribute is set directly rather than through the form manager, pointing at
        // the Name attribute that is removed next.
        form.Fields.Single().Attribute = new ComplexAttribute { Attributes = [name] };
        workspace.Documents.Add(new WorkflowEditor(orders) { Workflow = ordersWorkflow });

        // With Orders open in an editor, removing the attribute clears the field that referred to
        // it and drops the attribute from the class.
        Assert.True(await kernel.Resolve<IDomainManager>().RemoveAttributeAsync(name, customer));
        Assert.Null(form.Fields.Single().Attribute);
        Assert.Empty(customer.Attributes);

        // Renaming Orders rewrites the route in the closed Main.mwf on disk.
        var items = kernel.Resolve<ISolutionItemManager>();
        Assert.True(items.Rename(orders, "Sales.mwf"));
        // Each poll reads Main.mwf back through the repository, and .Result blocks on that load. A
        // load that fails while the file is being written counts as not yet.
        await WaitUntil(() => workflows.LoadWorkflowAsync(main).Result!.Items.OfType<Route>().Single().Endpoint.WorkflowName == "Sales");

        // Renaming Main, now open in an editor, rewrites the start route of the project.
        workspace.Documents.Add(new WorkflowEditor(main) { Workflow = mainWorkflow });
        Assert.True(items.Rename(main, "Home.mwf"));
        await WaitUntil(() => project.StartRoute.WorkflowName == "Home");
        Assert.Equal("Start", project.StartRoute.ItemName);
    }

    [Fact]
    public async Task RenamingTheStartItemAndItsWorkflowFileKeepsTheStartRoutePointingToAView()
    {
        using var home = new TemporaryHome();
        var kernel = new MobileServicesKernel();
        var project = await CreateProjectAsync(kernel, home.Path);
        var main = File(project, "Main.mwf");
        var workflow = (await kernel.Resolve<IMobileWorkflowRepository>().LoadWorkflowAsync(main))!;
        kernel.Resolve<Workspace>().Documents.Add(new WorkflowEditor(main) { Workflow = workflow });

        // Renaming the start tile group through the item modifier updates the start route's item
        // name, and the route still points to a view. The file rename afterwards updates the
        // workflow name and keeps that flag.
        kernel.Resolve<IWorkflowItemModifier>().Rename(workflow.Items.OfType<TileGroup>().Single(), "Home");
        await WaitUntil(() => project.StartRoute.ItemName == "Home");
        Assert.True(project.StartRoute.PointsToView);

        Assert.True(kernel.Resolve<ISolutionItemManager>().Rename(main, "Home.mwf"));
        await WaitUntil(() => project.StartRoute.WorkflowName == "Home");
        Assert.True(project.StartRoute.PointsToView);
    }

    /// <summary>
    /// The output of a field that handles changes loads with the port type its manager gave it,
    /// so a data edge from it to a String input still type-checks.
    /// </summary>
    [Fact]
    public async Task AFieldOutputLoadsWithThePortTypeItWasSavedWith()
    {
        using var home = new TemporaryHome();
        var kernel = new MobileServicesKernel();
        var project = await CreateProjectAsync(kernel, home.Path);
        var external = new ExternalClass { Name = "Customer" };
        var customer = new DomainClass(project.Solution) { ExternalClass = external };
        var name = new DomainAttribute(customer) { ExternalAttribute = new ExternalAttribute(external) { Name = "Name", AttributeType = ExternalAttributeType.String } };
        customer.Attributes.Add(name);
        project.Solution.Classes.Add(customer);
        var workflows = kernel.Resolve<IMobileWorkflowRepository>();
        var main = File(project, "Main.mwf");
        var workflow = (await workflows.LoadWorkflowAsync(main))!;
        var forms = kernel.Resolve<IFormManager>();
        // The form is bound to Customer and its field to Name, whose external type is String.
        // SetHandleChange then gives the form an output, which the assertion after the edge finds
        // typed String.
        var form = forms.CreateForm(workflow, new Point(0, 200))!;
        forms.SetClass(form, customer);
        forms.SetAttribute(form.Fields.Single(), new ComplexAttribute { Attributes = [name] });
        forms.SetHandleChange(form.Fields.Single(), true);
        var message = kernel.Resolve<IShowMessageManager>().CreateShowMessage(workflow, new Point(300, 200));
        kernel.Resolve<IDataEdgeManager>().CreateDataEdge(form.Outputs.Single(), message.MessageInput);
        Assert.Equal(PortType.String, form.Outputs.Single().Type);

        workflows.SaveWorkflow(workflow, main);
        var loaded = (await workflows.LoadWorkflowAsync(main))!;

        // After the reload, the edge's start port is the loaded form's own output object, and both
        // ends keep the type String.
        var edge = loaded.Items.OfType<DataEdge>().Single();
        Assert.Same(loaded.Items.OfType<Form>().Single().Outputs.Single(), edge.StartPort);
        Assert.Equal((PortType.String, PortType.String), (edge.StartPort!.Type, edge.EndPort!.Type));
    }

    [Fact]
    public async Task TheLocatorFollowsControlEdgesAndRoutesIntoAnotherWorkflow()
    {
        using var home = new TemporaryHome();
        var kernel = new MobileServicesKernel();
        var project = await CreateProjectAsync(kernel, home.Path);
        var workflows = kernel.Resolve<IMobileWorkflowRepository>();
        var edges = kernel.Resolve<IControlEdgeManager>();

        // Orders: List -> Form, saved to its file.
        var ordersFile = workflows.CreateWorkflowFile("Orders", project.Root)!;
        var orders = (await workflows.LoadWorkflowAsync(ordersFile))!;
        var list = kernel.Resolve<IListManager>().CreateList(orders, new Point(0, 0));
        var form = kernel.Resolve<IFormManager>().CreateForm(orders, new Point(300, 0))!;
        edges.CreateEdge(list, form);
        workflows.SaveWorkflow(orders, ordersFile);

        // Main: the start tile -> a route to Orders:List.
        var main = (await workflows.LoadWorkflowAsync(File(project, "Main.mwf")))!;
        var tile = main.Items.OfType<TileGroup>().Single().Tiles.Single();
        var routes = kernel.Resolve<IRouteManager>();
        var route = routes.CreateRoute(main, new Point(300, 0));
        await routes.SetEndpointAsync(route, new Endpoint { WorkflowName = "Orders", ItemName = list.Name });
        edges.CreateEdge(tile, route);

        var locator = kernel.Resolve<IWorkflowItemLocator>();
        // The filter keeps only forms. The search goes from the tile over its edge to the route,
        // into Orders through the route's endpoint, and over the list's edge to the form. That
        // form is the single result, in a workflow named Orders.
        var successors = await locator.FindSuccessorsAsync(tile, new LocateOptions { Filter = i => i is Form });

        var found = Assert.Single(successors);
        Assert.Equal((form.Id, "Orders"), (found.Id, found.Workflow.Name));
        // Results are compared by id. ResolveEndpointAsync maps the route's endpoint to the Orders
        // list and the project's start route to Main's tile group.
        Assert.Equal(list.Id, (await locator.ResolveEndpointAsync(route.Endpoint, project))!.Id);
        Assert.Equal(tileGroupId(main), (await locator.ResolveEndpointAsync(project.StartRoute, project))!.Id);

        // Static, so the local function can use only its argument.
        static string tileGroupId(Workflow workflow) => workflow.Items.OfType<TileGroup>().Single().Id;
    }

    /// <summary>
    /// A workflow in the formats before 2.5/2.6 (tile view, route view, message action and
    /// transitions, the item types named after the old assembly) loads through the obsolete
    /// parsers, and saving writes the current formats, which load to the same items.
    /// </summary>
    [Fact]
    public async Task AWorkflowInTheOlderFormatsLoadsAndIsSavedInTheCurrentOnes()
    {
        using var home = new TemporaryHome();
        var kernel = new MobileServicesKernel();
        var project = await CreateProjectAsync(kernel, home.Path);
        var workflows = kernel.Resolve<IMobileWorkflowRepository>();
        // The file is created through the repository, then overwritten at its path under the
        // project folder with hand-written content in the older layout.
        var file = workflows.CreateWorkflowFile("Legacy", project.Root)!;
        var path = Path.Combine(home.Path, "Shop", "Shop", "Legacy.mwf");
        System.IO.File.WriteAllText(path, """
            {
              "Id": "legacy",
              "Items": [
                { "$type": "Pit.Studio.Mobile.FileStorage.Data.TileViewData, Pit.Studio.Mobile.FileStorage",
                  "Id": "start", "Name": "Start", "Title": "Start", "ColumnCount": 0,
                  "Tiles": [ { "Id": "tile", "Name": "Orders", "Icon": "", "IconFont": "" } ] },
                { "$type": "Pit.Studio.Mobile.FileStorage.Data.RouteViewData, Pit.Studio.Mobile.FileStorage",
                  "Id": "route", "Name": "ToOrders", "Mode": 1,
                  "Route": { "WorkflowName": "Orders", "ViewName": "List", "IsView": true } },
                { "$type": "Pit.Studio.Mobile.FileStorage.Data.ShowMessageActionData, Pit.Studio.Mobile.FileStorage",
                  "Id": "hello", "Name": "Hello", "Message": "Hi" }
              ],
              "Transitions": [
                { "$type": "solroFen.Studio.Mobile.FileStorage.Data.MobileTransitionData, solroFen.Studio.Mobile.FileStorage",
                  "Id": "edge", "Name": "Edge", "StartItem": "tile", "EndItem": "route" }
              ]
            }
            """);

        // Loading maps the old entries onto current items. The tile view becomes a TileGroup, with
        // ColumnCount 0 read as 1. The route view becomes a Route: Mode 1 gives
        // DisplayMode.Detail, and IsView sets PointsToView. The message action becomes a
        // ShowMessage, and the transition from tile to route becomes the tile's outgoing control
        // item.
        var workflow = (await workflows.LoadWorkflowAsync(file))!;

        Assert.Equal("legacy", workflow.Id);
        var tileGroup = workflow.Items.OfType<TileGroup>().Single();
        Assert.Equal(1, tileGroup.ColumnCount);
        var route = workflow.Items.OfType<Route>().Single();
        Assert.Equal(("Orders", "List", true, DisplayMode.Detail), (route.Endpoint.WorkflowName, route.Endpoint.ItemName, route.Endpoint.PointsToView, route.Mode));
        Assert.Equal("Hi", workflow.Items.OfType<ShowMessage>().Single().Message);
        Assert.Same(route, tileGroup.Tiles.Single().OutgoingControlItem);

        // Saving writes the current layout: no Transitions key, and the tile group under its
        // current data type name. Reading the file again gives the same items, by type, id and
        // name, in order.
        workflows.SaveWorkflow(workflow, file);
        var saved = System.IO.File.ReadAllText(path);
        Assert.DoesNotContain("Transitions", saved);
        Assert.Contains("solroFen.Studio.Mobile.FileStorage.Data.TileGroupData", saved);
        var reloaded = (await workflows.LoadWorkflowAsync(file))!;
        Assert.Equal(workflow.AllItems.Select(i => (i.GetType(), i.Id, i.Name)), reloaded.AllItems.Select(i => (i.GetType(), i.Id, i.Name)));
    }
}
