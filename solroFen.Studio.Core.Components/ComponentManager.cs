/*
 * Keeps a list of components and connects each one to the application's registries according to
 * which contributor interfaces it implements. Services go into the registry given to the
 * constructor and can be registered for any component at any time. Contribution registration first
 * needs RegisterContributionPoints(kernel), which resolves and caches every registry from the
 * kernel and then registers the components already listed. Until that call the registry fields are
 * null, and that null is what contributors receive.
 */
using solroFen.Studio.Core.Contract.Internal.Components;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Components;

public class ComponentManager : IComponentManager
{
    /// <summary>
    /// Kept in AddComponent order; duplicates are allowed.
    /// </summary>
    private readonly List<IComponent> _components;

    private IServiceRegistry _serviceRegistry;
    private IProjectRegistry? _projectRegistry;
    private ICommandRegistry? _commandRegistry;
    private IMenuRegistry? _menuRegistry;
    private IThemeRegistry? _themeRegistry;
    private IWindowRegistry? _windowRegistry;
    private IDocumentRegistry? _editorRegistry;
    private IOptionsRegistry? _optionsRegistry;
    private IPropertyTemplateRegistry? _propertyTemplateRegistry;
    private IAnalyzerRegistry? _analyzerRegistry;
    private ISettingsRegistry? _settingsRegistry;

    public ComponentManager(IServiceRegistry serviceRegistry)
    {
        _serviceRegistry = serviceRegistry;
        _components = new List<IComponent>();
    }

    /// <summary>
    /// Returns a copy, so callers can enumerate it while components are added or removed.
    /// </summary>
    public IEnumerable<IComponent> GetComponents() => [.. _components];
    public void AddComponent(IComponent component)
    {
        _components.Add(component);
    }
    public void RemoveComponent(IComponent component)
    {
        // Removes only the first equal entry and leaves its registered contributions in place;
        // call UnregisterContributionPoints for that.
        _components.Remove(component);
    }
    
    public void RegisterServices(IComponent component)
    {
        // Components without IServiceContributor are skipped without error.
        if (component is not IServiceContributor contributor)
        {
            return;
        }
        contributor.RegisterServices(_serviceRegistry);
    }
    
    public void RegisterContributionPoints(IApplicationKernel kernel)
    {
        _projectRegistry = kernel.Resolve<IProjectRegistry>();
        _commandRegistry = kernel.Resolve<ICommandRegistry>();
        _menuRegistry = kernel.Resolve<IMenuRegistry>();
        _themeRegistry = kernel.Resolve<IThemeRegistry>();
        _windowRegistry = kernel.Resolve<IWindowRegistry>();
        _editorRegistry = kernel.Resolve<IDocumentRegistry>();
        _optionsRegistry = kernel.Resolve<IOptionsRegistry>();
        _propertyTemplateRegistry = kernel.Resolve<IPropertyTemplateRegistry>();
        _analyzerRegistry = kernel.Resolve<IAnalyzerRegistry>();
        _settingsRegistry = kernel.Resolve<ISettingsRegistry>();

        // Registers only the components in the list now; components added later need the
        // per-component overload.
        _components.ForEach(RegisterContributionPoints);
    }

    /// <summary>
    /// A component implementing several contributor interfaces is registered with each matching
    /// registry, in this fixed order, using the registries cached by the last kernel call.
    /// </summary>
    public void RegisterContributionPoints(IComponent component)
    {
        (component as IProjectContributor)?.RegisterProjects(_projectRegistry);
        (component as ICommandContributor)?.RegisterCommands(_commandRegistry);
        (component as IMenuContributor)?.RegisterMenus(_menuRegistry);
        (component as IThemeContributor)?.RegisterThemes(_themeRegistry);
        (component as IWindowContributor)?.RegisterWindows(_windowRegistry);
        (component as IDocumentContributor)?.RegisterDocuments(_editorRegistry);
        (component as IOptionsContributor)?.RegisterOptions(_optionsRegistry);
        (component as IPropertyTemplateContributor)?.RegisterPropertyTemplates(_propertyTemplateRegistry);
        (component as IAnalyzerContributor)?.RegisterAnalyzers(_analyzerRegistry);
        (component as ISettingsContributor)?.RegisterSettings(_settingsRegistry);
    }

    /// <summary>
    /// Uses the same cached registries as registration and leaves the component in the list.
    /// </summary>
    public void UnregisterContributionPoints(IComponent component)
    {
        (component as IProjectContributor)?.UnregisterProjects(_projectRegistry);
        (component as ICommandContributor)?.UnregisterCommands(_commandRegistry);
        (component as IMenuContributor)?.UnregisterMenus(_menuRegistry);
        (component as IThemeContributor)?.UnregisterThemes(_themeRegistry);
        (component as IWindowContributor)?.UnregisterWindows(_windowRegistry);
        (component as IDocumentContributor)?.UnregisterDocuments(_editorRegistry);
        (component as IOptionsContributor)?.UnregisterOptions(_optionsRegistry);
        (component as IPropertyTemplateContributor)?.UnregisterPropertyTemplates(_propertyTemplateRegistry);
        (component as IAnalyzerContributor)?.UnregisterAnalyzers(_analyzerRegistry);
        (component as ISettingsContributor)?.UnregisterSettings(_settingsRegistry);
    }
}
