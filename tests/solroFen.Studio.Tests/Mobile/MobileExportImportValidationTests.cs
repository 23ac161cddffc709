/*
 * Runs export, import and validation of a mobile project through the services the mobile kernel
 * registers, on a project created in a temporary home. CreateShopAsync makes the solution and
 * project, stores a service address in the solution settings, saves the solution and loads
 * Main.mwf. ExportAsync runs the exporter and returns the issues of the one
 * SolutionExportedMessage it expects. ValidateAsync collects the issues of the validator. Several
 * tests register the changed, unsaved main workflow as an open editor before validating. They then
 * expect issues whose targets are those same in-memory items.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Tests.Core;
using System.IO.Compression;
using Workflow = solroFen.Studio.Core.Entities.Workflow.Workflow;
using WorkflowEditor = solroFen.Studio.Core.Entities.Workflow.WorkflowEditor;

namespace solroFen.Studio.Tests.Mobile;

/// <summary>
/// Export, import and validation of a mobile project through the exporter, the project type and
/// the validator as the components register them.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class MobileExportImportValidationTests
{
    /// <summary>
    /// Bundles what the tests need after creation. Tests deconstruct it by position, so the member
    /// order matters.
    /// </summary>
    private sealed record Shop(MobileServicesKernel Kernel, MobileProject Project, Workflow Main, FileAsset MainFile);

    /// <summary>
    /// A new project (Main.mwf: tile group "Start" with one tile, start route Main:Start) in the
    /// active solution, with the service address set.
    /// </summary>
    private static async Task<Shop> CreateShopAsync(string home)
    {
        var kernel = new MobileServicesKernel();
        var solutions = kernel.Resolve<ISolutionRepository>();
        var solution = solutions.CreateSolution("Shop", home);
        // The address is set before the solution is saved, so it is part of the stored settings.
        // The export later writes it to settings.ini with ?wsdl appended.
        solution.Settings.WebServiceUrl = "http://127.0.0.1:8731/InformationService";
        kernel.Resolve<Workspace>().ActiveSolution = solution;
        var manager = kernel.Resolve<IProjectRegistryInternal>().GetProjectManagerForProject("Shop.pmproj")!;
        var project = (MobileProject)await manager.CreateProjectAsync(new ProjectCreationResult { Name = "Shop" }, solution);
        solutions.SaveSolution(solution);
        var file = project.AllItems.OfType<FileAsset>().Single(f => f.Name == "Main.mwf");
        return new(kernel, project, (await kernel.Resolve<IMobileWorkflowRepository>().LoadWorkflowAsync(file))!, file);
    }

    private static async Task<IReadOnlyList<ValidationIssue>> ValidateAsync(Shop shop) =>
        (await shop.Kernel.Resolve<ISolutionValidator>().ValidateProjectAsync(shop.Project)).ToList();

    /// <summary>
    /// A new list per call receives this export's messages. Assert.Single fails if the exporter
    /// publishes none or more than one.
    /// </summary>
    private static async Task<IReadOnlyList<ExportIssue>> ExportAsync(Shop shop)
    {
        var exported = new List<SolutionExportedMessage>();
        shop.Kernel.Resolve<IMessageBroker>().Subscribe<SolutionExportedMessage>(exported.Add);
        await shop.Kernel.Resolve<IExporter>().ExportProjectAsync(shop.Project);
        return Assert.Single(exported).Issues.ToList();
    }

    [Fact]
    public async Task ExportsTheProjectAsTheMobileRuntimeReadsItAndRaisesTheWorkflowVersionEachTime()
    {
        using var home = new TemporaryHome();
        var shop = await CreateShopAsync(home.Path);
        var (kernel, project, main, mainFile) = shop;
        var solution = project.Solution;

        // A class extension of Customer with its Name attribute read-only.
        var external = new ExternalClass { Name = "Customer" };
        // The domain class wraps an external Customer whose Name is a string of length 40. The
        // mobile extension marks that attribute read-only, and the contract then exports it as
        // dataType string, length 40 and changeable false.
        var externalName = new ExternalAttribute(external) { Name = "Name", AttributeType = ExternalAttributeType.String, Length = 40 };
        external.Attributes.Add(externalName);
        var customer = new DomainClass(solution) { ExternalClass = external };
        var name = new DomainAttribute(customer) { ExternalAttribute = externalName };
        customer.Attributes.Add(name);
        solution.Classes.Add(customer);
        var extension = new MobileClass(project) { DomainClass = customer };
        extension.Attributes.Add(new MobileAttribute(extension) { DomainAttribute = name, IsReadonly = true });
        project.ClassExtensions.Add(extension);

        // Two languages.
        foreach (var (code, text) in new[] { ("de", "Kunden"), ("en", "Customers") })
        {
            // German is the default language. resources.json gets an entry for each of the two,
            // plus a French one that carries the German text, since no French language exists
            // here.
            var language = new Language(solution) { LanguageCode = code, IsDefault = code == "de" };
            language.Translations.Add(new Translation(language) { Key = "Customers", Value = text });
            solution.Languages.Add(language);
        }

        // An image added as an existing item.
        var picked = Path.Combine(home.Path, "logo.png");
        // The file's content is never read back. The test checks only that logo.png appears in
        // resources.json and as the single entry of images.zip.
        File.WriteAllBytes(picked, [137, 80, 78, 71]);
        (kernel.Shell.AddTarget, kernel.Shell.PickedFile) = (project.Root, picked);
        // AddExistingItem takes the target folder and the file from the shell's AddTarget and
        // PickedFile, set on the line before. Since the image shows up later, RunUntil drives the
        // platform until the project lists it.
        kernel.Resolve<IExistingItemCreator>().AddExistingItem();
        Assert.True(kernel.Platform.RunUntil(() => project.ImageFiles.Any()));

        // A second workflow: the start tile routes to its customer list.
        var workflows = kernel.Resolve<IMobileWorkflowRepository>();
        // Orders gets a list bound to Customer and is saved; Main is saved after its route and
        // edge are added. The export then finds the list under the view key Orders and list name,
        // bound to Customer.
        var ordersFile = workflows.CreateWorkflowFile("Orders", project.Root)!;
        var orders = (await workflows.LoadWorkflowAsync(ordersFile))!;
        var lists = kernel.Resolve<IListManager>();
        var list = lists.CreateList(orders, new Point(0, 0));
        lists.SetClass(list, customer);
        workflows.SaveWorkflow(orders, ordersFile);
        var routes = kernel.Resolve<IRouteManager>();
        var route = routes.CreateRoute(main, new Point(300, 0));
        await routes.SetEndpointAsync(route, new Endpoint { WorkflowName = "Orders", ItemName = list.Name });
        // The new Main holds one tile group with one tile. The edge from that tile to the route is
        // what links Main to the Orders list.
        kernel.Resolve<IControlEdgeManager>().CreateEdge(main.Items.OfType<TileGroup>().Single().Tiles.Single(), route);
        workflows.SaveWorkflow(main, mainFile);
        project.ExportDirectory = Path.Combine(home.Path, "out");

        // A clean export publishes one message with no issues.
        Assert.Empty(await ExportAsync(shop));

        // The exporter writes into a project subfolder of the export directory.
        var folder = Path.Combine(home.Path, "out", "project");
        JObject Read(string file) => JObject.Parse(File.ReadAllText(Path.Combine(folder, file)));
        var contractName = Read("contract.json")["contractClasses"]!["Customer"]!["attributes"]!["Name"]!;
        Assert.Equal(("string", 40, false), ((string)contractName["dataType"]!, (int)contractName["length"]!, (bool)contractName["changeable"]!));
        var workflow = Read("workflow.json");
        Assert.Equal("hybrid", (string)workflow["layout"]!);
        // startActivator holds a key into activators. That activator's activity names the
        // project's start route Main:Start as a view.
        Assert.Equal("view:Main:Start", (string)workflow["activators"]![(string)workflow["startActivator"]!]!["activity"]!);
        Assert.Equal("Customer", (string)workflow["views"]![$"Orders:{list.Name}"]!["binding"]!);
        var resources = Read("resources.json");
        Assert.Equal(("Kunden", "Customers", "Kunden"), ((string)resources["deutsch"]!["texts"]!["Customers"]!,
            (string)resources["english"]!["texts"]!["Customers"]!, (string)resources["français"]!["texts"]!["Customers"]!));
        Assert.NotNull(resources["images"]!["logo.png"]);
        // The using block closes the archive as soon as its single entry is checked.
        using (var images = ZipFile.OpenRead(Path.Combine(folder, "assets", "images.zip")))
            Assert.Equal("logo.png", Assert.Single(images.Entries).FullName);
        var settings = File.ReadAllLines(Path.Combine(folder, "settings.ini"));
        Assert.Contains("modelService=http://127.0.0.1:8731/InformationService?wsdl", settings);
        Assert.Contains("Name=Shop", settings);
        Assert.Equal(1, (int)Read("versions.json")["workflow"]!);

        // The first export wrote workflow version 1. A second export right after writes 2, both to
        // versions.json and to the project's WorkflowVersion, so each export raises it by one.
        Assert.Empty(await ExportAsync(shop));
        Assert.Equal((2, 2), ((int)Read("versions.json")["workflow"]!, project.WorkflowVersion));
    }

    [Fact]
    public async Task AnExportDirectoryThatCannotBeWrittenGivesAnExportIssue()
    {
        using var home = new TemporaryHome();
        var shop = await CreateShopAsync(home.Path);
        // A file stands where the export folder's parent would be created.
        File.WriteAllText(Path.Combine(home.Path, "taken"), "");
        // Creating the out folder would need a directory named taken, but a file of that name
        // already exists, so writing fails.
        shop.Project.ExportDirectory = Path.Combine(home.Path, "taken", "out");

        // The failure comes back as the single issue of the exported message instead of an
        // exception from the export.
        var issue = Assert.Single(await ExportAsync(shop));

        Assert.Equal(("CEX0001", Severity.Error), (issue.Id, issue.Severity));
        Assert.Same(shop.Project, issue.Project);
        // Besides the issue, the first window the presenter shows is the error window.
        Assert.Equal("Pit.Studio.ErrorWindow", await shop.Kernel.WindowPresenter.FirstShown);
    }

    [Fact]
    public async Task ImportGivesItsErrorForAMissingFolderAndOtherwiseANewSolutionWithAnEmptyProject()
    {
        using var home = new TemporaryHome();
        var kernel = new MobileServicesKernel();
        var manager = kernel.Resolve<IProjectRegistryInternal>().GetProjectManagerForProject("Shop.pmproj")!;
        var service = new ServiceMetaData("http://127.0.0.1:8731/InformationService", "admin", "secret");
        // Both imports use the same project name, folder and service data. Only the source folder
        // differs between the two calls.
        ImportProjectRequest Request(string source) => new(manager, "Shop", home.Path, source, service);

        // A source folder that does not exist yields no project, one ImportError with this title,
        // and no Shop folder under home.
        var missing = await manager.ImportProjectAsync(Request(Path.Combine(home.Path, "nowhere")), CancellationToken.None);

        Assert.Null(missing.Project);
        var error = Assert.IsType<ImportError>(Assert.Single(missing.Issues));
        Assert.Equal("The project folder to import from does not exist.", error.Title);
        Assert.False(Directory.Exists(Path.Combine(home.Path, "Shop")));

        // Importing from an existing folder succeeds with no issues. The solution reloaded from
        // the repository holds the request's service data and one mobile project named Shop with
        // no file assets.
        var imported = await manager.ImportProjectAsync(Request(home.Path), CancellationToken.None);

        Assert.Empty(imported.Issues);
        var project = Assert.IsType<MobileProject>(imported.Project);
        var solution = kernel.Resolve<ISolutionRepository>().LoadSolution(project.Solution.Id)!;
        Assert.Equal(("http://127.0.0.1:8731/InformationService", "admin", "secret"),
            (solution.Settings.WebServiceUrl, solution.Settings.Username, solution.Settings.Password));
        var loaded = Assert.IsType<MobileProject>(Assert.Single(solution.Projects));
        Assert.Equal("Shop", loaded.Name);
        Assert.Empty(loaded.AllItems.OfType<FileAsset>());
    }

    [Fact]
    public async Task ValidationReportsAMissingStartRouteARouteToAMissingWorkflowAndABranchingItem()
    {
        using var home = new TemporaryHome();
        var shop = await CreateShopAsync(home.Path);
        var (kernel, project, main, _) = shop;

        // A freshly created project passes validation, so every issue below comes from the changes
        // that follow.
        Assert.Empty(await ValidateAsync(shop));

        // Clearing the start route yields MP0001 on the project. The route to the workflow Nowhere
        // yields MWF0004 on the route. Two outgoing edges from the single tile yield MWF0001 on
        // the tile.
        project.StartRoute = null!;
        var routes = kernel.Resolve<IRouteManager>();
        var route = routes.CreateRoute(main, new Point(300, 0));
        await routes.SetEndpointAsync(route, new Endpoint { WorkflowName = "Nowhere", ItemName = "List" });
        var tile = main.Items.OfType<TileGroup>().Single().Tiles.Single();
        var edges = kernel.Resolve<IControlEdgeManager>();
        edges.CreateEdge(tile, route);
        edges.CreateEdge(tile, routes.CreateRoute(main, new Point(300, 200)));
        // The changes are not saved. The workflow is added as an open editor, and the issues
        // asserted below target these same in-memory objects.
        kernel.Resolve<Workspace>().Documents.Add(new WorkflowEditor(shop.MainFile) { Workflow = main });

        var issues = await ValidateAsync(shop);

        Assert.Same(project, Assert.Single(issues, i => i.Analyzer.Id == "MP0001").Target);
        Assert.Same(route, Assert.Single(issues, i => i.Analyzer.Id == "MWF0004").Target);
        Assert.Same(tile, Assert.Single(issues, i => i.Analyzer.Id == "MWF0001").Target);
    }

    [Fact]
    public async Task TheFixOfARouteIntoItsOwnWorkflowTurnsItIntoAnEdgeToTheItem()
    {
        using var home = new TemporaryHome();
        var shop = await CreateShopAsync(home.Path);
        var (kernel, _, main, _) = shop;
        var tileGroup = main.Items.OfType<TileGroup>().Single();
        var list = kernel.Resolve<IListManager>().CreateList(main, new Point(0, 300));
        var routes = kernel.Resolve<IRouteManager>();
        // The route's endpoint is Main itself, the workflow that holds the route. The validator
        // reports this as the only issue, MWF0003, a warning.
        var route = routes.CreateRoute(main, new Point(300, 0));
        await routes.SetEndpointAsync(route, new Endpoint { WorkflowName = "Main", ItemName = list.Name });
        var edge = kernel.Resolve<IControlEdgeManager>().CreateEdge(tileGroup.Tiles.Single(), route)!;
        kernel.Resolve<Workspace>().Documents.Add(new WorkflowEditor(shop.MainFile) { Workflow = main });

        var issue = Assert.Single(await ValidateAsync(shop));
        Assert.Equal(("MWF0003", Severity.Warning), (issue.Analyzer.Id, issue.Analyzer.Severity));
        // Calling the analyzer's fix on the issue's target removes the route and makes the tile's
        // edge end at the list directly. Validation is clean afterwards, and one undo on Main
        // restores both the route and the edge's old end.
        issue.Analyzer.Fix!(issue.Target);

        Assert.DoesNotContain(route, main.Items);
        Assert.Same(list, edge.EndItem);
        Assert.Empty(await ValidateAsync(shop));
        main.UndoManager.Undo();
        Assert.Contains(route, main.Items);
        Assert.Same(route, edge.EndItem);
    }

    /// <summary>
    /// Tabs (MWF0010) and pages (MWF0011) are checked apart: each must lead to views only.
    /// </summary>
    [Fact]
    public async Task TabsAndPagesThatLeadToATabBarOrAWizardAreReportedUnderTheirOwnIds()
    {
        using var home = new TemporaryHome();
        var shop = await CreateShopAsync(home.Path);
        var (kernel, _, main, _) = shop;
        var tabBar = kernel.Resolve<ITabBarManager>().CreateTabBar(main, new Point(0, 300));
        var wizard = kernel.Resolve<IWizardManager>().CreateWizard(main, new Point(300, 300));
        var list = kernel.Resolve<IListManager>().CreateList(main, new Point(600, 300));
        var edges = kernel.Resolve<IControlEdgeManager>();
        // A tab that leads to a wizard yields MWF0010 on the tab. A page that leads to a list
        // yields no MWF0011 yet.
        edges.CreateEdge(tabBar.Tabs.Single(), wizard);
        var pageEdge = edges.CreateEdge(wizard.Pages.Single(), list);
        kernel.Resolve<Workspace>().Documents.Add(new WorkflowEditor(shop.MainFile) { Workflow = main });

        var issues = await ValidateAsync(shop);

        Assert.Same(tabBar.Tabs.Single(), Assert.Single(issues, i => i.Analyzer.Id == "MWF0010").Target);
        Assert.DoesNotContain(issues, i => i.Analyzer.Id == "MWF0011");

        // Moving the page's edge to end at the tab bar makes the page lead to something other than
        // a view, and MWF0011 now targets the page.
        edges.SetEndItem(pageEdge, tabBar);
        Assert.Same(wizard.Pages.Single(), Assert.Single(await ValidateAsync(shop), i => i.Analyzer.Id == "MWF0011").Target);
    }

    /// <summary>
    /// After the export every JSON file of the folder, subfolders included, must read back.
    /// </summary>
    [Fact]
    public async Task TheJsonCheckAfterTheExportReportsAFileThatIsNoJson()
    {
        using var home = new TemporaryHome();
        var shop = await CreateShopAsync(home.Path);
        // CreateDirectory makes out/i18n, and its Parent is the out folder that gets checked.
        // versions.json holds valid JSON while i18n/de.json stops after its first property name,
        // so only the file in the subfolder is reported.
        var folder = Directory.CreateDirectory(Path.Combine(home.Path, "out", "i18n")).Parent!.FullName;
        File.WriteAllText(Path.Combine(folder, "versions.json"), "{ \"workflow\": 1 }");
        File.WriteAllText(Path.Combine(folder, "i18n", "de.json"), "{ \"texts\": ");

        // The JSON check is called directly on the folder, without an export run.
        var issue = Assert.Single(shop.Kernel.Resolve<IJsonFilesValidator>().ValidateJsonFilesInDirectory(shop.Project, folder));

        Assert.Equal(("CEX0003", Severity.Error), (issue.Id, issue.Severity));
        // The message begins with the full path of the bad file.
        Assert.StartsWith($"The exported file '{Path.Combine(folder, "i18n", "de.json")}' does not hold valid JSON", issue.Message);
    }
}
