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
        var project = await WebProjectTests.CreateProjectAsync(kernel, location);
        var customer = new DomainClass(project.Solution) { Name = "Customer" };
        project.Solution.Classes.Add(customer);
        var workflows = kernel.Resolve<IWebWorkflowRepository>();
        var workflow = (await workflows.LoadWorkflowAsync(WebProjectTests.File(project, "Main.swf")))!;
        kernel.Resolve<IListManager>().SetClass(workflow.Items.OfType<List>().Single(), customer);
        workflows.SaveWorkflow(workflow, WebProjectTests.File(project, "Main.swf"));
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
        var workflowFile = files.CreateWorkflowFile();
        var workflows = kernel.Resolve<IWebWorkflowRepository>();
        var workflow = (await workflows.LoadWorkflowAsync(workflowFile))!;
        var route = kernel.Resolve<IRouteManager>().CreateRoute(workflow, new solroFen.Studio.Core.Contract.Point(0, 0));
        route.Endpoint = new Endpoint { WorkflowName = "Main", ViewName = "Missing" };
        workflows.SaveWorkflow(workflow, workflowFile);
        var menus = kernel.Resolve<IMenuRepository>();
        var menu = await menus.LoadMenuAsync(project.MainMenuFile);
        var menuItem = kernel.Resolve<IMenuItemManager>().CreateMenuItem(menu);
        menus.SaveMenu(menu, project.MainMenuFile);
        var tile = kernel.Resolve<ICockpitItemManager>().CreateTileGroup(cockpit).Tiles.Single();
        kernel.Resolve<ICockpitRepository>().SaveCockpit(cockpit, cockpit.File);

        var issues = await validator.ValidateProjectAsync(project);

        Assert.Equal([("SCP0004", Severity.Warning, tile.Id), ("SMN0016", Severity.Error, menuItem.Id), ("SWF009", Severity.Warning, route.Id)],
            issues.Select(i => (i.Analyzer.Id, i.Analyzer.Severity, ((Entity)i.Target).Id)).OrderBy(i => i.Item1));
    }

    [Fact]
    public async Task TheFixOfAnObsoleteCustomPropertyMovesItsValueIntoTheTypedProperty()
    {
        using var home = new TemporaryHome();
        var kernel = new WebServicesKernel();
        var (project, cockpit) = await CreateCleanProjectAsync(kernel, home.Path);
        var chart = kernel.Resolve<ICockpitItemManager>().CreateDonutChart(cockpit);
        chart.CustomProperties.Add(new CustomProperty("isPrintable", typeof(bool), true));
        kernel.Resolve<ICockpitRepository>().SaveCockpit(cockpit, cockpit.File);

        var issue = (await kernel.Resolve<ISolutionValidator>().ValidateProjectAsync(project)).Single(i => i.Analyzer.Id == "SCP0018");
        Assert.Equal(Severity.Information, issue.Analyzer.Severity);
        issue.Analyzer.Fix!(issue.Target);

        var fixedChart = Assert.IsType<DonutChart>(issue.Target);
        Assert.True(fixedChart.IsPrintable);
        Assert.Empty(fixedChart.CustomProperties);
    }
}
