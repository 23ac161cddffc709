/*
 * Builds a web project that uses most exported features, exports it through IProjectExporter and
 * checks the JSON files, the copied landing page and the image under export/config. It then
 * imports that folder through IProjectImporter against a stub information service and checks that
 * the workflows, cockpit, menu, settings and languages come back. CreateFullProjectAsync is shared
 * by the export and import tests, so both rely on the same names ("Main", "ListView", "Customer",
 * "Customers"). Each test uses its own TemporaryHome and kernel, and the xUnit collection keeps
 * these tests from running in parallel with others in the TemporaryHome collection.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Tests.Core;
using solroFen.Studio.Tests.InformationService;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Tests.Web;

/// <summary>
/// Export and import of a web project through the registered exporter and importer.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class WebExchangeTests
{
    /// <summary>
    /// The project of CreateProjectAsync (Main.swf with "ListView", Menu.smn pointing to it) with a form, a tab bar and a
    /// route in Main.swf, a cockpit with a teaser, a tile group and a donut chart, a landing page, an image and two languages.
    /// </summary>
    internal static async Task<WebProject> CreateFullProjectAsync(WebServicesKernel kernel, string location)
    {
        var project = await WebProjectTests.CreateProjectAsync(kernel, location);
        var solution = project.Solution;
        var customer = new DomainClass(solution) { Name = "Customer" };
        var name = new DomainAttribute(customer) { Name = "Name" };
        var rating = new DomainAttribute(customer) { Name = "Rating" };
        customer.Attributes.Add(name);
        customer.Attributes.Add(rating);
        solution.Classes.Add(customer);
        // Two languages are added in this order, and only "en" is the default. Export and import
        // later expect the same order: languages.json gives ["EN", "DE"], and after import
        // Languages[0] is the default en-US entry.
        foreach (var (code, region, language, regionName) in new[] { ("en", "US", "English", "United States"), ("de", "DE", "German", "Germany") })
        {
            var entry = new Language(solution) { LanguageCode = code, RegionCode = region, LanguageName = language, RegionName = regionName, IsDefault = code == "en" };
            entry.Translations.Add(new Translation(entry) { Key = "Customers", Value = code == "en" ? "Customers" : "Kunden" });
            solution.Languages.Add(entry);
        }

        // The project file's folder is found by combining the solution's folder with project.Id,
        // which is relative to it. The logo and the landing page HTML are written there, so the
        // exporter can copy them.
        var projectFolder = Path.GetDirectoryName(Path.Combine(Path.GetDirectoryName(solution.Id)!, project.Id))!;
        // Only a file with this name has to exist for the export to copy it into images; the four
        // bytes are never checked.
        await System.IO.File.WriteAllBytesAsync(Path.Combine(projectFolder, "logo.png"), [0x89, 0x50, 0x4E, 0x47]);
        var logo = new FileAsset("logo.png", "logo.png", project);
        project.Root.Add(logo);
        project.Settings.NavbarLogo.ImageFile = logo;
        project.Settings.StartRoute = new Endpoint { WorkflowName = "Main", ViewName = "ListView" };
        // The interval is kept in minutes here. The export test expects pollerInterval to be 5 *
        // 60 * 1000 = 300000 milliseconds, and the import test expects 5 again.
        project.Settings.PollingInterval = 5;

        var workflows = kernel.Resolve<IWebWorkflowRepository>();
        var mainFile = WebProjectTests.File(project, "Main.swf");
        var workflow = (await workflows.LoadWorkflowAsync(mainFile))!;
        var list = workflow.Items.OfType<List>().Single();
        var lists = kernel.Resolve<IListManager>();
        lists.SetClass(list, customer);
        // One column is created for the attribute path [name]. It is exported as
        // columns[0].attribute == "Name".
        lists.CreateColumns(list, [new ComplexAttribute { Attributes = [name] }]);
        var forms = kernel.Resolve<IFormManager>();
        var form = forms.CreateForm(workflow, new Point(400, 0));
        forms.SetClass(form, customer);
        forms.CreateFields(forms.CreateSection(form), [new ComplexAttribute { Attributes = [name] }]);
        var tabs = kernel.Resolve<ITabBarManager>();
        var tabBar = tabs.CreateTabBar(workflow, new Point(800, 0));
        tabs.SetClass(tabBar, customer);
        tabs.CreateTab(tabBar);
        var routes = kernel.Resolve<IRouteManager>();
        var route = routes.CreateRoute(workflow, new Point(0, 400));
        routes.SetEndpoint(route, new Endpoint { WorkflowName = "Main", ViewName = form.Name });
        routes.SetRouteMode(route, RouteMode.RouteToUserEntity);
        // The edge from the list to the route becomes the list's first activator in config.json,
        // with the endpoint "Main:" followed by the form's name.
        kernel.Resolve<IWebEdgeManager>().CreateEdge(list, route);
        // Managers only change the in-memory workflow, so it is saved before the cockpit and
        // project are built on top of it.
        workflows.SaveWorkflow(workflow, mainFile);

        // AddTarget makes the file creator place the new cockpit and HTML files under the project
        // root.
        kernel.Shell.AddTarget = project.Root;
        var files = kernel.Resolve<IFileCreator>();
        var cockpitFile = files.CreateCockpitFile();
        var cockpits = kernel.Resolve<ICockpitRepository>();
        var cockpit = await cockpits.LoadCockpitAsync(cockpitFile);
        var items = kernel.Resolve<ICockpitItemManager>();
        items.CreateTeaser(cockpit).Image = logo;
        // CreateTileGroup already holds a tile, and CreateTile adds another. That is why the
        // export test picks the tile by its name "Customers" rather than with Single.
        var tile = items.CreateTile(items.CreateTileGroup(cockpit));
        tile.Name = "Customers";
        tile.Action.Endpoint = new Endpoint { WorkflowName = "Main", ViewName = "ListView" };
        var chart = items.CreateDonutChart(cockpit);
        chart.Name = "Ratings";
        chart.Binding = customer;
        chart.Attribute = new ComplexAttribute { Attributes = [rating] };
        // Segment Value "A" is exported as chartFilters[0].pitId and is expected back as the
        // segment's Value after import.
        chart.FilterFile = "AllCustomers";
        chart.Width = 6;
        var segment = items.CreateDonutSegment(chart);
        segment.Name = "Best";
        segment.Value = "A";
        var classChart = items.CreateClassChart(cockpit);
        classChart.Name = "Classes";
        // The class chart's segment is bound to the customer class. The import test reads it as
        // the last segment.
        items.CreateClassSegment(classChart).Binding = customer;
        cockpits.SaveCockpit(cockpit, cockpitFile);

        var htmlFile = files.CreateHtmlFile();
        await System.IO.File.WriteAllTextAsync(Path.Combine(projectFolder, htmlFile.Id), "<h1>Welcome</h1>");
        // The landing page is found by the HTML file just created and renamed "Welcome". The
        // export gives "Welcome" as its type and keeps "Landing Page.html" as the file name.
        await kernel.Resolve<ILandingPageManager>().RenameAsync(project, project.LandingPages.Single(p => p.HtmlFile == htmlFile), "Welcome");
        // Settings, the logo asset and the landing page are held on the project object and are
        // written here, after all the item files.
        kernel.Resolve<ISolutionSaver>().SaveProject(project);
        return project;
    }

    /// <summary>
    /// Parses a whole exported JSON file. A missing file or invalid JSON throws, and the test
    /// fails.
    /// </summary>
    private static JObject Read(string folder, string file) => JObject.Parse(System.IO.File.ReadAllText(Path.Combine(folder, file)));

    [Fact]
    public async Task ExportsTheWorkflowsCockpitMenuLandingPageImageAndLanguagesAsJsonFiles()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var project = await CreateFullProjectAsync(kernel, home.Path);

        // The exporter returns the issues it found, and an empty result means the export gave
        // none.
        Assert.Empty(await kernel.Resolve<IProjectExporter>().ExportProjectAsync(project));

        // The export folder lies below the project folder that CreateProjectAsync makes for "Shop"
        // inside the solution folder.
        var config = Path.Combine(home.Path, "Shop", "Shop", "export", "config");
        var json = Read(config, "config.json");
        // "views" is an object keyed by view name, so the list is read by key and the other views
        // are found by their "type".
        var views = (JObject)json["workflows"]!.Single(w => (string?)w["name"] == "Main")["views"]!;
        var list = views["ListView"]!;
        Assert.Equal(("list", "Customer", "Name"), ((string?)list["type"], (string?)list["binding"], (string?)list["columns"]![0]!["attribute"]));
        var form = views.Properties().Single(v => (string?)v.Value["type"] == "detail");
        Assert.Contains(form.Value["sections"]!.SelectMany(s => s["rows"]!), r => (string?)r["attribute"] == "Name");
        // The test expects two children. CreateTab adds only one, so the tab bar had one already
        // when it was created.
        Assert.Contains(views.Properties(), v => (string?)v.Value["type"] == "tabbed" && v.Value["children"]!.Count() == 2);
        Assert.Equal($"Main:{form.Name}", (string?)list["activators"]![0]!["action"]!["endpoint"]);
        var dashboard = json["dashboards"]!.Single();
        Assert.Equal(("Cockpit", "logo.png"), ((string?)dashboard["name"], (string?)dashboard["teaser"]!["image"]));
        // Widget order follows creation: the tile group is widgets[0] and the donut chart
        // widgets[1]. The teaser is exported apart from the widgets.
        var tile = dashboard["widgets"]![0]!["tileGroup"]!["tiles"]!.Single(t => (string?)t["name"] == "Customers");
        Assert.Equal("Main:ListView", (string?)tile["action"]!["endpoint"]);
        var chart = dashboard["widgets"]![1]!["chart"]!;
        // The donut chart is exported with type "pie". Its name becomes the list head title, and
        // the attribute path "Rating" becomes filterAttribute.
        Assert.Equal(("pie", "Ratings", "Rating", "A"), ((string?)chart["type"], (string?)chart["listHead"]!["title"], (string?)chart["filterAttribute"], (string?)chart["chartFilters"]![0]!["pitId"]));
        // The main menu comes from CreateProjectAsync, where Menu.smn already points to
        // Main:ListView.
        Assert.Equal("Main:ListView", (string?)json["menus"]!["main"]![0]!["action"]!["endpoint"]);
        Assert.Equal(("Welcome", "Landing Page.html"), ((string?)json["landingPages"]![0]!["type"], (string?)json["landingPages"]![0]!["htmlFile"]));

        var settings = Read(config, "settings.json");
        Assert.Equal(("Main:ListView", 5 * 60 * 1000, "logo.png"), ((string?)settings["defaultRouteAfterLogin"], (int)settings["pollerInterval"]!, (string?)settings["navbarLogo"]!["path"]));
        // countryCode holds the language code in upper case, e.g. "de" becomes "DE".
        Assert.Equal(["EN", "DE"], Read(config, "languages.json")["languages"]!.Select(l => (string)l["countryCode"]!));
        // Translations are grouped under the "content_from_config.json" key in each
        // i18n/<code>.json file.
        Assert.Equal("Kunden", (string?)Read(config, Path.Combine("i18n", "de.json"))["content_from_config.json"]!["Customers"]);
        // In the default target, file-map.json gives paths relative to the config folder.
        Assert.Equal(("config.json", "landing_pages"), ((string?)Read(config, "file-map.json")["config"], (string?)Read(config, "file-map.json")["landingPages"]));
        Assert.Equal("<h1>Welcome</h1>", System.IO.File.ReadAllText(Path.Combine(config, "landing_pages", "Landing Page.html")));
        Assert.True(System.IO.File.Exists(Path.Combine(config, "images", "logo.png")));

        // The legacy web client finds its files below assets/config.
        project.TargetVersion = "Legacy";
        // The same export folder is written again, so the files read below are the legacy ones.
        Assert.Empty(await kernel.Resolve<IProjectExporter>().ExportProjectAsync(project));
        var legacy = Read(config, "file-map.json");
        // With the legacy target, paths get the prefix assets/config, and file-map.json has no
        // "landingPages" entry.
        Assert.Equal(("assets/config/config.json", "assets/config/i18n", null), ((string?)legacy["config"], (string?)legacy["i18nFolder"], (string?)legacy["landingPages"]));
        Assert.Equal("assets/config/landing_pages/Landing Page.html", (string?)Read(config, "config.json")["landingPages"]![0]!["htmlFile"]);
    }

    [Fact]
    public async Task ImportsAnExportedFolderIntoANewSolutionWithClassesFromTheInformationService()
    {
        using var home = new TemporaryHome();
        // The stub serves the classes that the importer links the imported domain classes to.
        using var server = StubServer.Start();
        var kernel = new WebServicesKernel();
        // The project is built and exported under "source", so the import into home.Path does not
        // collide with it.
        var exported = await CreateFullProjectAsync(kernel, Path.Combine(home.Path, "source"));
        await kernel.Resolve<IProjectExporter>().ExportProjectAsync(exported);
        // The importer needs the manager of a project kind, which is looked up here through the
        // file name "Shop.psproj".
        var manager = kernel.Resolve<IProjectRegistryInternal>().GetProjectManagerForProject("Shop.psproj")!;
        // Arguments: kind manager, new project name, target folder, exported config folder, and
        // the information service address with credentials.
        var request = new ImportProjectRequest(manager, "Imported", home.Path, Path.Combine(home.Path, "source", "Shop", "Shop", "export", "config"),
            new ServiceMetaData(server.Url, "studio", "secret"));

        var result = await kernel.Resolve<IProjectImporter>().ImportProjectAsync(request, CancellationToken.None);

        // Warnings and other non-error issues are allowed; only ImportError fails the test.
        Assert.DoesNotContain(result.Issues, i => i is ImportError);
        var project = Assert.IsType<WebProject>(result.Project);
        var solution = project.Solution;
        Assert.Equal("Imported", Assert.Single(kernel.Resolve<ISolutionRepository>().LoadSolution(solution.Id)!.Projects).Name);
        var customer = solution.Classes.Single(c => c.Name == "Customer");
        // The imported class is matched by name to the class the stub server provides.
        Assert.Equal("Customer", customer.ExternalClass?.Name);
        Assert.Equal(["Customers", "Kunden"], solution.Languages.Select(l => l.Translations.Single(t => t.Key == "Customers").Value));
        // Locale is built from the language and region codes, e.g. "en" and "US" give "en-US".
        Assert.Equal(("en-US", true), (solution.Languages[0].Locale, solution.Languages[0].IsDefault));

        var workflow = (await kernel.Resolve<IWebWorkflowRepository>().LoadWorkflowAsync(WebProjectTests.File(project, "Main.swf")))!;
        var list = workflow.Items.OfType<List>().Single();
        Assert.Equal(("ListView", customer), (list.Name, list.Binding));
        Assert.Contains(workflow.Items.OfType<Form>().Single().Fields, f => f.Attribute?.ToString() == "Name");
        Assert.Equal(2, workflow.Items.OfType<TabBar>().Single().Tabs.Count);
        // A route within the workflow comes back with an edge to the view it leads to.
        var route = Assert.IsType<Route>(workflow.Items.OfType<WebEdge>().Single(e => e.StartItem == list).EndItem);
        Assert.Equal(RouteMode.RouteToUserEntity, route.RouteMode);
        Assert.IsType<Form>(workflow.Items.OfType<WebEdge>().Single(e => e.StartItem == route).EndItem);

        var cockpit = await kernel.Resolve<ICockpitRepository>().LoadCockpitAsync(WebProjectTests.File(project, "Cockpit.scp"));
        Assert.Equal(new Endpoint { WorkflowName = "Main", ViewName = "ListView" }, cockpit.Widgets.OfType<TileGroup>().Single().Tiles.Single(t => t.Name == "Customers").Action.Endpoint);
        var chart = cockpit.Widgets.OfType<DonutChart>().Single();
        // Width 6 survives the round trip together with the binding, which is expected to be the
        // imported customer class.
        Assert.Equal(("Ratings", 6, customer, "A"), (chart.Name, chart.Width, chart.Binding, chart.Segments.Single().Value));
        var classChart = cockpit.Widgets.OfType<ClassChart>().Single();
        // Only the last segment is checked, because it is the one bound in CreateFullProjectAsync.
        Assert.Equal(("Classes", customer), (classChart.Name, classChart.Segments.Last().Binding));
        Assert.Equal("logo.png", cockpit.Teaser.Image?.Id);
        var menu = await kernel.Resolve<IMenuRepository>().LoadMenuAsync(project.MainMenuFile);
        Assert.Equal(new Endpoint { WorkflowName = "Main", ViewName = "ListView" }, menu.Items.Single().Action.Endpoint);
        Assert.Equal(("Welcome", "Landing Page.html"), (project.LandingPages.Single().Name, project.LandingPages.Single().HtmlFile?.Id));
        // The start route is rebuilt from "Main:ListView", and the exported 300000 ms becomes 5
        // again.
        Assert.Equal((new Endpoint { WorkflowName = "Main", ViewName = "ListView" }, 5, "logo.png"),
            (project.Settings.StartRoute, project.Settings.PollingInterval, project.Settings.NavbarLogo.ImageFile?.Id));
    }

    [Fact]
    public async Task AFolderWithoutFileMapGivesItsImportError()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var source = Directory.CreateDirectory(Path.Combine(home.Path, "empty")).FullName;
        var manager = kernel.Resolve<IProjectRegistryInternal>().GetProjectManagerForProject("Shop.psproj")!;

        // The service metadata is null!. The only issue expected is the missing file map, and no
        // project is returned.
        var result = await kernel.Resolve<IProjectImporter>().ImportProjectAsync(
            new ImportProjectRequest(manager, "Imported", home.Path, source, null!), CancellationToken.None);

        Assert.Null(result.Project);
        var error = Assert.IsType<ImportError>(Assert.Single(result.Issues));
        // The error title holds the full path of the file map it looked for inside the source
        // folder.
        Assert.Equal($"The file map '{Path.Combine(source, "file-map.json")}' does not exist.", error.Title);
    }

    [Fact]
    public async Task AListsButtonIsExportedOnceInItsViewBar()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var project = await WebProjectTests.CreateProjectAsync(kernel, home.Path);
        var workflows = kernel.Resolve<IWebWorkflowRepository>();
        var mainFile = WebProjectTests.File(project, "Main.swf");
        var workflow = (await workflows.LoadWorkflowAsync(mainFile))!;
        // CreateButton adds the button to the list view, and the workflow is saved so the exporter
        // reads it from the file.
        var button = kernel.Resolve<IButtonManager>().CreateButton(workflow.Items.OfType<List>().Single());
        workflows.SaveWorkflow(workflow, mainFile);

        await kernel.Resolve<IProjectExporter>().ExportProjectAsync(project);

        // The new project has only the "Main" workflow, so workflows[0] is that one.
        var list = Read(Path.Combine(home.Path, "Shop", "Shop", "export", "config"), "config.json")["workflows"]![0]!["views"]!["ListView"]!;
        Assert.Empty(list["topbar"]!["activators"]!);
        // The button appears once, in the viewbar, and the topbar activators stay empty.
        Assert.Equal(button.Name, (string?)list["viewbar"]!["activators"]!.Single()["name"]);
    }
}
