/*
 * Runs the registered analyzers through ISolutionValidator against web projects and checks the
 * issues they report by analyzer id, severity and target id. CreateCleanProjectAsync builds a
 * baseline that is expected to validate with no issues. Each test then adds items that trigger a
 * rule, saves them through the repositories so the validator reads them from the files, and
 * inspects the result. One test also calls an issue's Fix delegate, and another checks that a
 * function-with-handler action raises no mode issue.
 */
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Tests.Core;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Tests.Web;

/// <summary>
/// Validation of a web project through the analyzers the validation component registers.
/// </summary>
[Collection(nameof(TemporaryHome))]
public class WebValidationTests
{
    /// <summary>
    /// The project of CreateProjectAsync with its list bound to a class, and a cockpit file.
    /// </summary>
    private static async Task<(WebProject, Cockpit)> CreateCleanProjectAsync(WebServicesKernel kernel, string location)
    {
        // Binds the existing list to a new class and creates an empty cockpit file. The first
        // validation test expects this state to give no issues at all.
        var project = await WebProjectTests.CreateProjectAsync(kernel, location);
        var customer = new DomainClass(project.Solution) { Name = "Customer" };
        project.Solution.Classes.Add(customer);
        var workflows = kernel.Resolve<IWebWorkflowRepository>();
        var workflow = (await workflows.LoadWorkflowAsync(WebProjectTests.File(project, "Main.swf")))!;
        kernel.Resolve<IListManager>().SetClass(workflow.Items.OfType<List>().Single(), customer);
        workflows.SaveWorkflow(workflow, WebProjectTests.File(project, "Main.swf"));
        // AddTarget places the cockpit file under the project root, where the validator finds it
        // as part of the project.
        kernel.Shell.AddTarget = project.Root;
        var cockpitFile = kernel.Resolve<IFileCreator>().CreateCockpitFile();
        return (project, await kernel.Resolve<ICockpitRepository>().LoadCockpitAsync(cockpitFile));
    }

    [Fact]
    public async Task ABrokenRouteMenuItemAndTileGiveTheirIdAndSeverityAndACleanProjectNone()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var (project, cockpit) = await CreateCleanProjectAsync(kernel, home.Path);
        var validator = kernel.Resolve<ISolutionValidator>();

        Assert.Empty(await validator.ValidateProjectAsync(project));

        var files = kernel.Resolve<IFileCreator>();
        // A second workflow file holds a route to a view "Missing" in Main. That view does not
        // exist, so SWF009 is reported on the route as a warning.
        var workflowFile = files.CreateWorkflowFile();
        var workflows = kernel.Resolve<IWebWorkflowRepository>();
        var workflow = (await workflows.LoadWorkflowAsync(workflowFile))!;
        var route = kernel.Resolve<IRouteManager>().CreateRoute(workflow, new solroFen.Studio.Core.Contract.Point(0, 0));
        route.Endpoint = new Endpoint { WorkflowName = "Main", ViewName = "Missing" };
        workflows.SaveWorkflow(workflow, workflowFile);
        var menus = kernel.Resolve<IMenuRepository>();
        var menu = await menus.LoadMenuAsync(project.MainMenuFile);
        // A menu item left as created is expected to give the error SMN0016.
        var menuItem = kernel.Resolve<IMenuItemManager>().CreateMenuItem(menu);
        menus.SaveMenu(menu, project.MainMenuFile);
        // A new tile group already holds one tile, which is expected to give the warning SCP0004.
        var tile = kernel.Resolve<ICockpitItemManager>().CreateTileGroup(cockpit).Tiles.Single();
        kernel.Resolve<ICockpitRepository>().SaveCockpit(cockpit, cockpit.File);

        var issues = await validator.ValidateProjectAsync(project);

        // The issues are sorted by analyzer id string, so the expected order is SCP, SMN, SWF.
        // Target is cast to Entity to compare ids.
        Assert.Equal([("SCP0004", Severity.Warning, tile.Id), ("SMN0016", Severity.Error, menuItem.Id), ("SWF009", Severity.Warning, route.Id)],
            issues.Select(i => (i.Analyzer.Id, i.Analyzer.Severity, ((Entity)i.Target).Id)).OrderBy(i => i.Item1));
    }

    /// <summary>
    /// A save action behind a context menu whose buttons lead to a second menu and back: the walk
    /// back to the views the action is reached from ends, and the list that opens the menu is named.
    /// </summary>
    [Fact]
    public async Task ASaveActionBehindContextMenusThatLeadToEachOtherIsReportedForItsList()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var (project, _) = await CreateCleanProjectAsync(kernel, home.Path);
        var workflows = kernel.Resolve<IWebWorkflowRepository>();
        var mainFile = WebProjectTests.File(project, "Main.swf");
        var workflow = (await workflows.LoadWorkflowAsync(mainFile))!;
        var list = workflow.Items.OfType<List>().Single();
        var items = kernel.Resolve<IWebWorkflowItemManager>();
        var menus = kernel.Resolve<IContextMenuManager>();
        var edges = kernel.Resolve<IWebEdgeManager>();
        var menu = items.CreateContextMenu(workflow, new solroFen.Studio.Core.Contract.Point(400, 0));
        var more = items.CreateContextMenu(workflow, new solroFen.Studio.Core.Contract.Point(400, 300));
        var save = items.CreateAction(workflow, new solroFen.Studio.Core.Contract.Point(800, 0));
        kernel.Resolve<IActionViewManager>().SetActionMode(save, ActionMode.Save);
        // The list opens the first menu. One item leads to the save action, another to the second
        // menu, and an item of that menu leads back to the first menu. The walk back from the
        // action must end despite this cycle.
        edges.CreateEdge(list, menu);
        edges.CreateEdge(menus.CreateContextMenuItem(menu), save);
        edges.CreateEdge(menus.CreateContextMenuItem(menu), more);
        edges.CreateEdge(menus.CreateContextMenuItem(more), menu);
        workflows.SaveWorkflow(workflow, mainFile);

        var issues = await kernel.Resolve<ISolutionValidator>().ValidateProjectAsync(project);

        // Exactly one SWF0032 issue is expected, on the save action, even though the action can be
        // reached through the cycle more than once.
        var issue = Assert.Single(issues, i => i.Analyzer.Id == "SWF0032");
        Assert.Equal(save.Id, ((Entity)issue.Target).Id);
        Assert.Contains(list.Name, issue.Message);
    }

    [Fact]
    public async Task TheFixOfAnObsoleteCustomPropertyMovesItsValueIntoTheTypedProperty()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var (project, cockpit) = await CreateCleanProjectAsync(kernel, home.Path);
        var chart = kernel.Resolve<ICockpitItemManager>().CreateDonutChart(cockpit);
        // isPrintable is given as a custom property, which analyzer SCP0018 reports with
        // Information severity.
        chart.CustomProperties.Add(new CustomProperty("isPrintable", typeof(bool), true));
        kernel.Resolve<ICockpitRepository>().SaveCockpit(cockpit, cockpit.File);

        var issue = (await kernel.Resolve<ISolutionValidator>().ValidateProjectAsync(project)).Single(i => i.Analyzer.Id == "SCP0018");
        Assert.Equal(Severity.Information, issue.Analyzer.Severity);
        // Fix changes the target in place. The same object then has IsPrintable set and no custom
        // properties left.
        issue.Analyzer.Fix!(issue.Target);

        var fixedChart = Assert.IsType<DonutChart>(issue.Target);
        Assert.True(fixedChart.IsPrintable);
        Assert.Empty(fixedChart.CustomProperties);
    }

    /// <summary>
    /// The mode that the obsolete function-property fixes set for "callfunctionwithhandler".
    /// </summary>
    [Fact]
    public async Task ATileAndAMenuItemThatCallAFunctionWithHandlerHaveAValidActionMode()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var (project, cockpit) = await CreateCleanProjectAsync(kernel, home.Path);
        var tile = kernel.Resolve<ICockpitItemManager>().CreateTileGroup(cockpit).Tiles.Single();
        var menus = kernel.Resolve<IMenuRepository>();
        var menu = await menus.LoadMenuAsync(project.MainMenuFile);
        var menuItem = kernel.Resolve<IMenuItemManager>().CreateMenuItem(menu);
        (tile.Action.Type, tile.Action.ActionMode) = (ActionType.Internal, ActionMode.CallFunctionWithHandler);
        (menuItem.Action.Type, menuItem.Action.ActionMode) = (ActionType.Internal, ActionMode.CallFunctionWithHandler);
        kernel.Resolve<ICockpitRepository>().SaveCockpit(cockpit, cockpit.File);
        menus.SaveMenu(menu, project.MainMenuFile);

        var issues = await kernel.Resolve<ISolutionValidator>().ValidateProjectAsync(project);

        Assert.DoesNotContain(issues, i => i.Analyzer.Id is "SCP0015" or "SMN0001");
    }
}
