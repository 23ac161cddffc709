using System.IO;
using System.Reflection;
using solroFen.Studio.Core.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Components;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Shell;
using solroFen.Studio.Core.Shell.Options;
using solroFen.Studio.Core.Shell.WhatsNew;
using solroFen.Studio.Core.Validation;

namespace solroFen.Studio.Core.Bootstrapping;

/// <summary>
/// Starts the application: creates the components, registers their services and the host services
/// that no component registers, builds the dependency graph once, initializes each component and
/// then connects its contribution points to the registries.
/// </summary>
public class Bootstrapper
{
    private readonly bool _loadExtensions;

    /// <summary>
    /// With loadExtensions the components of the installed extensions are started after the
    /// built-in ones.
    /// </summary>
    public Bootstrapper(bool loadExtensions)
    {
        _loadExtensions = loadExtensions;
    }

    public async Task<IApplicationKernel> BootstrapAsync(IServiceRegistry registry)
    {
        var componentManager = new ComponentManager(registry);
        foreach (var component in _loadExtensions ? CreateComponents().Concat(LoadExtensionComponents()) : CreateComponents())
        {
            componentManager.AddComponent(component);
            componentManager.RegisterServices(component);
        }

        RegisterHostServices(registry, componentManager);

        // The Microsoft host takes no registrations after this.
        var kernel = registry.BuildDependencyGraph();
        WPFHelper.Kernel = kernel;

        // Before the contribution points: some components fill their analyzer lists here.
        await kernel.Resolve<IComponentActivator>().InitializeAllComponentsAsync();

        componentManager.RegisterContributionPoints(kernel);

        return kernel;
    }

    /// <summary>
    /// The built-in components. A later registration of a service wins, so Start comes after Shell.
    /// ClassExplorer is the older generation of the DomainExplorer and is not started.
    /// </summary>
    private static IEnumerable<IComponent> CreateComponents() =>
    [
        new JsonEditor.JsonEditorComponent(),
        new Toolbox.ToolboxComponent(),
        new ExcelHandling.ExcelHandlingComponent(),
        new Properties.PropertiesComponent(),
        new ClassRoutines.ClassRoutinesComponent(),
        new Commanding.CommandingComponent(),
        new Contract.Internal.InternalContractComponent(),
        new DarkTheme.DarkThemeComponent(),
        new Docking.DockingComponent(),
        new DomainExplorer.DomainExplorerComponent(),
        new Editors.EditorsComponent(),
        new Errors.ErrorsComponent(),
        new FileStorage.FileStorageComponent(),
        new FileSystemControls.FileSystemControlsComponent(),
        new LanguageRoutines.LanguageRoutinesComponent(),
        new Licensing.LicensingComponent(),
        new LightTheme.LightThemeComponent(),
        new Localization.LocalizationComponent(),
        new Menus.MenusComponent(),
        new Messaging.MessagingComponent(),
        new ProjectManagement.ProjectManagementComponent(),
        new Settings.SettingsComponent(),
        new ShellComponent(),
        new SolutionExplorer.SolutionExplorerComponent(),
        new SolutionRoutines.SolutionRoutinesComponent(),
        new Start.StartComponent(),
        new SystemTheme.SystemThemeComponent(),
        new Theming.ThemingComponent(),
        new WindowsNetworkConnection.UncConnectionComponent(),
        new WorkflowRoutines.WorkflowRoutinesComponent(),
        new InformationService.CacheStorage.CacheStoringComponent(),
        new InformationService.Caching.CachingComponent(),
        new InformationService.ClassManagement.ClassManagementComponent(),
        new InformationService.Connection.InformationServiceComponent(),
        new Mobile.Export.ExportComponent(),
        new Mobile.FileStorage.FileStorageComponent(),
        new Mobile.Import.ImportComponent(),
        new Mobile.ProjectManagement.ProjectManagementComponent(),
        new Mobile.Routines.RoutinesComponent(),
        new Mobile.Validation.ValidationComponent(),
        new Mobile.WorkflowEditor.WorkflowEditorComponent(),
        new Web.CockpitEditor.CockpitEditorComponent(),
        new Web.Export.ExportComponent(),
        new Web.FileStorage.FileStorageComponent(),
        new Web.HtmlEditor.HtmlEditorComponent(),
        new Web.Import.ImportComponent(),
        new Web.Mapping.MappingComponent(),
        new Web.MenuEditor.MenuEditorComponent(),
        new Web.Migration.MigrationComponent(),
        new Web.ProjectManagement.ProjectManagementComponent(),
        new Web.Routines.RoutinesComponent(),
        new Web.Validation.ValidationComponent(),
        new Web.WorkflowEditor.WorkflowEditorComponent(),
    ];

    /// <summary>
    /// The components in the assemblies of the installed extensions, one folder each.
    /// </summary>
    private static IEnumerable<IComponent> LoadExtensionComponents() =>
        Directory.Exists(ExtensionManager.ExtensionsFolder)
            ? Directory.EnumerateFiles(ExtensionManager.ExtensionsFolder, "*.dll", SearchOption.AllDirectories)
                .SelectMany(file => Assembly.LoadFrom(file).GetExportedTypes())
                .Where(type => typeof(IComponent).IsAssignableFrom(type) && !type.IsAbstract)
                .Select(type => (IComponent)Activator.CreateInstance(type)!)
                .ToList()
            : [];

    /// <summary>
    /// What the components resolve and none of them registers.
    /// </summary>
    private static void RegisterHostServices(IServiceRegistry registry, ComponentManager componentManager)
    {
        registry.RegisterService<IComponentManager>(componentManager);
        registry.RegisterService<IComponentActivator, ComponentActivator>();
        registry.RegisterService<IExtensionManager, ExtensionManager>();
        registry.RegisterService<IAnalyzerRegistry, AnalyzerRegistry>();
        registry.RegisterService<ISolutionValidator, SolutionValidator>();
        registry.RegisterService<IValidator, SolutionValidator>();
        registry.RegisterService<IOptionsRegistry, OptionsManager>();
        registry.RegisterService<ISettingsPresenter, OptionsManager>();
        registry.RegisterService<IApplicationLocker, ApplicationLocker>();
        registry.RegisterService<IWhatsNew, WhatsNewOpener>();
    }
}
