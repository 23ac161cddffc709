/*
 * Adds the property explorer to the studio as a plugin component. It registers the explorer's
 * services and a Alt+Enter command that opens the explorer window. It also registers a View menu
 * entry that runs that command, the window itself, and seven value editors loaded from a XAML
 * resource dictionary. The string identifiers for the command, menu, window and templates are
 * repeated in the matching Unregister methods, so a renamed id must be changed in both places.
 * Initialize must run before the command can show anything.
 */
using System.Windows;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Properties.Resources;

namespace solroFen.Studio.Core.Properties;

public class PropertiesComponent : IComponent, IServiceContributor, IMenuContributor, ICommandContributor,
    IWindowContributor, IPropertyTemplateContributor
{
    /// <summary>
    /// Set only by Initialize; while it is still null, ShowProperties does nothing.
    /// </summary>
    private IWindowPresenter? _windowPresenter;

    public string Name => "Pit.Studio.Properties";

    public void Initialize(IWindowPresenter windowPresenter)
    {
        _windowPresenter = windowPresenter;
    }

    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<SelectionTracker>();
        // PropertyTemplateManager is registered under the registry interface, which
        // RegisterPropertyTemplates fills, and under the manager interface, which PropertyBuilder
        // reads templates from.
        registry.RegisterService<IPropertyTemplateRegistry, PropertyTemplateManager>();
        registry.RegisterService<IPropertyTemplateManager, PropertyTemplateManager>();
        // Transient registration gives a new explorer and view model for each resolution.
        registry.RegisterTransient<PropertyExplorer>();
        registry.RegisterTransient<PropertyExplorerViewModel>();
    }

    public void RegisterCommands(ICommandRegistry registry)
    {
        // This command id is also used by the menu entry in RegisterMenus and removed by
        // UnregisterCommands, so all three must match.
        registry.RegisterCommand("Pit.Studio.ShowProperties", new Command(ShowProperties), "Alt+Enter");
    }

    public void UnregisterCommands(ICommandRegistry registry)
    {
        registry.UnregisterCommand("Pit.Studio.ShowProperties");
    }

    public void RegisterMenus(IMenuRegistry registry)
    {
        // The third and fourth arguments tie the entry to the ShowProperties command id and place
        // it under the View menu id.
        registry.RegisterMenu(
            "Pit.Studio.View.Properties",
            Translations.PropertiesAccessText,
            "Pit.Studio.ShowProperties",
            "Pit.Studio.View",
            "PropertiesIcon",
            "9_Properties");
    }

    public void UnregisterMenus(IMenuRegistry registry)
    {
        registry.UnregisterMenu("Pit.Studio.View.Properties");
    }

    public void RegisterWindows(IWindowRegistry registry)
    {
        // The same window id is used by ShowProperties and UnregisterWindows.
        registry.RegisterWindow<PropertyExplorer>("Pit.Studio.PropertyExplorer");
    }

    public void UnregisterWindows(IWindowRegistry registry)
    {
        registry.UnregisterWindow("Pit.Studio.PropertyExplorer");
    }

    private void ShowProperties()
    {
        _windowPresenter?.ShowWindow("Pit.Studio.PropertyExplorer");
    }

    public void RegisterPropertyTemplates(IPropertyTemplateRegistry registry)
    {
        // The pack URI uses the namespace as the assembly name, so it only finds
        // PropertyTemplates.xaml while the assembly and the namespace share that name.
        var dictionary = new ResourceDictionary
            { Source = new Uri($"pack://application:,,,/{typeof(PropertiesComponent).Namespace};component/PropertyTemplates.xaml") };
        // string and int each get two named templates. A PropertyDefinition picks one by name
        // through its PropertyTemplate, and PropertyBuilder falls back to looking up by type when
        // none is named.
        registry.RegisterPropertyTemplate<bool>("Pit.Studio.BooleanTemplate", dictionary["BooleanTemplate"]);
        registry.RegisterPropertyTemplate<string>("Pit.Studio.TextTemplate", dictionary["TextTemplate"]);
        registry.RegisterPropertyTemplate<string>("Pit.Studio.TextBoxTemplate", dictionary["TextBoxTemplate"]);
        registry.RegisterPropertyTemplate<int>("Pit.Studio.IntegerSliderTemplate", dictionary["IntegerSliderTemplate"]);
        registry.RegisterPropertyTemplate<int>("Pit.Studio.IntegerUpDownTemplate", dictionary["IntegerUpDownTemplate"]);
        registry.RegisterPropertyTemplate<double>("Pit.Studio.DoubleTemplate", dictionary["DoubleTemplate"]);
        registry.RegisterPropertyTemplate<Color>("Pit.Studio.ColorTemplate", dictionary["ColorTemplate"]);
    }

    public void UnregisterPropertyTemplates(IPropertyTemplateRegistry registry)
    {
        // These names must match those registered in RegisterPropertyTemplates exactly, or the
        // templates stay registered.
        registry.UnregisterPropertyTemplate("Pit.Studio.BooleanTemplate");
        registry.UnregisterPropertyTemplate("Pit.Studio.TextTemplate");
        registry.UnregisterPropertyTemplate("Pit.Studio.TextBoxTemplate");
        registry.UnregisterPropertyTemplate("Pit.Studio.IntegerSliderTemplate");
        registry.UnregisterPropertyTemplate("Pit.Studio.IntegerUpDownTemplate");
        registry.UnregisterPropertyTemplate("Pit.Studio.DoubleTemplate");
        registry.UnregisterPropertyTemplate("Pit.Studio.ColorTemplate");
    }
}
