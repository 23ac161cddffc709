/*
 * Builds the complete config.json for a web project. It loads the main menu and every cockpit
 * file, then exports menus, dashboards, workflows and landing pages through separate exporters. It
 * stamps metadata with the studio and target versions and writes the result once, into the root
 * folder. The exporters are created on each call and share one CustomPropertyExporter,
 * IconExporter and ButtonClassExporter; the injected EndpointExporter and mode converter are
 * passed down to them. Cockpits are loaded concurrently, and any that come back null are skipped.
 */
namespace solroFen.Studio.Web.Export;

using System.Reflection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Export.WorkflowItems;
using solroFen.Studio.Web.Json;
using solroFen.Studio.Web.Routines;
using IExportFileWriter = solroFen.Studio.Core.Contract.Services.IExportFileWriter;
using LandingPage = solroFen.Studio.Web.Json.LandingPage;

internal class ConfigExporter
{
    private readonly IMenuRepository _menuRepository;
    private readonly ICockpitRepository _cockpitRepository;
    private readonly EndpointExporter _endpointExporter;
    private readonly IModeConverter _modeConverter;
    private readonly IExportFileWriter _fileWriter;
    private readonly Workspace _workspace;
    private readonly ILogger _logger;
    private readonly ColorAttributeConverter _colorAttributeConverter;

    public ConfigExporter(IMenuRepository menuRepository,
        ICockpitRepository cockpitRepository,
        EndpointExporter endpointExporter,
        IModeConverter modeConverter,
        IExportFileWriter fileWriter,
        Workspace workspace,
        ILogger logger,
        ColorAttributeConverter colorAttributeConverter)
    {
        _menuRepository = menuRepository;
        _cockpitRepository = cockpitRepository;
        _endpointExporter = endpointExporter;
        _modeConverter = modeConverter;
        _fileWriter = fileWriter;
        _workspace = workspace;
        _logger = logger;
        _colorAttributeConverter = colorAttributeConverter;
    }

    public async Task ExportAsync(WebProject project,
        Core.Entities.Workflow.Workflow[] workflows, string rootFolder)
    {
        // ExportLocator and ActionExporter are bound to this call's workflows, which is why the
        // exporter graph is built per export rather than in the constructor.
        var exporter = new CustomPropertyExporter(_logger);
        var iconExporter = new IconExporter();
        var buttonClassExporter = new ButtonClassExporter();
        var locator = new ExportLocator(workflows);
        var actionExporter = new ActionExporter(workflows, _modeConverter, exporter);

        var workflowExporter = new WorkflowExporter(iconExporter, buttonClassExporter, actionExporter, locator, exporter, _colorAttributeConverter);
        var dashboardExporter = new DashboardExporter(iconExporter, buttonClassExporter, _endpointExporter, _modeConverter, exporter);
        var menuExporter = new MenuExporter(iconExporter, _endpointExporter, _modeConverter, exporter);

        // When the repository returns no menu, Menus is written as null instead of the export
        // failing.
        var menuEntity = await _menuRepository.LoadMenuAsync(project.MainMenuFile);
        // All asynchronous loading finishes before any exporter runs; landing pages are exported
        // synchronously.
        var cockpits = await LoadCockpitsAsync(project);
        var landingPages = ExportLandingPages(project);

        var configOut = new Config
        {
            Menus = menuEntity != null ? menuExporter.ExportMenu(menuEntity) : null,
            Dashboards = dashboardExporter.ExportDashboards(cockpits),
            Workflows = workflowExporter.ExportWorkflows(workflows),
            LandingPages = landingPages,
            MetaData = new MetaData
            {
                StudioVersion = Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? string.Empty,
                TargetVersion = project.TargetVersion
            }
        };

        if (_workspace.IsPreview)
        {
            configOut.MetaData.StudioVersion += "-preview";
        }

        // The output is always named config.json inside rootFolder.
        _fileWriter.WriteJson(rootFolder, "config.json", configOut);
    }

    /// <summary>
    /// Selects file assets ending in ".scp", ignoring case, so ".SCP" also matches. All loads start
    /// at once and are awaited together; Task.WhenAll keeps the project's item order, and if any
    /// load throws, the whole export fails.
    /// </summary>
    private async Task<IEnumerable<Cockpit>> LoadCockpitsAsync(Project project)
    {
        var cockpits = new List<Cockpit>();
        var cockpitFiles = project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".scp", StringComparison.OrdinalIgnoreCase));

        var cockpitTask = new List<Task<Cockpit>>();
        foreach (var cockpitFile in cockpitFiles)
        {
            var task = LoadCockpitAsync(cockpitFile);
            cockpitTask.Add(task);
        }

        var readyCockpits = await Task.WhenAll(cockpitTask);

        // Null results, whether from the extension check or from the repository, are filtered out
        // here.
        foreach (var cockpit in readyCockpits)
        {
            if (cockpit != null)
            {
                cockpits.Add(cockpit);
            }
        }

        return cockpits;
    }

    /// <summary>
    /// The extension is checked again, so this returns null for any other file instead of calling
    /// the repository.
    /// </summary>
    private async Task<Cockpit> LoadCockpitAsync(FileAsset file)
    { 
        if (file.Name.EndsWith(".scp", StringComparison.OrdinalIgnoreCase))
        {
            return await _cockpitRepository.LoadCockpitAsync(file);
        }

        return null;
    }

    private LandingPage[] ExportLandingPages(WebProject project)
    {
        var landingPageExporter = new LandingPageExporter();

        return landingPageExporter.ExportLandingPages(project);
    }
}
