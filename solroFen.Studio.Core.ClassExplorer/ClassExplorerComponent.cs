/*
 * Plugs the class explorer into the studio shell. Each Register method adds one kind of
 * contribution (commands, a menu entry, a property template, services, an options page, a window)
 * under a fixed string id, and the Unregister methods remove their entries by those ids. The ids
 * link the pieces: the View menu entry invokes the ShowDomain command, which asks the stored
 * presenter to show the window registered under the explorer id. Initialize must run before that
 * command fires, or the command does nothing.
 */
using solroFen.Studio.Core.ClassExplorer.AddAttribute;
using solroFen.Studio.Core.ClassExplorer.AddClass;
using solroFen.Studio.Core.ClassExplorer.Resources;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Menus;
using System.ComponentModel;
using System.Windows;

namespace solroFen.Studio.Core.ClassExplorer;

public class ClassExplorerComponent : IComponent, IWindowContributor, IMenuContributor, ICommandContributor, IOptionsContributor, IPropertyTemplateContributor, IServiceContributor
{
    /// <summary>
    /// Set only by Initialize; until then it is null and ShowDomain does nothing.
    /// </summary>
    private IWindowPresenter _presenter;

    /// <summary>
    /// Uses the namespace as the component name, and an empty string when the type has no
    /// namespace.
    /// </summary>
    public string Name => typeof(ClassExplorerComponent).Namespace ?? string.Empty;

    public void Initialize(IWindowPresenter presenter)
    {
        _presenter = presenter;
    }

    public void RegisterCommands(ICommandRegistry registry)
    {
        registry.RegisterCommand("Pit.Studio.ClassExplorer.AddAttribute", ClassExplorer.AddAttributeCommand);
        // Command to show the Domain (Class Explorer) window from the View menu
        registry.RegisterCommand("Pit.Studio.ShowDomain", new Command(ShowDomain));
    }

    public void RegisterMenus(IMenuRegistry registry)
    {
        // Add a View menu entry to open the Domain (Class Explorer) window
        registry.RegisterMenu(
            id: "Pit.Studio.View.Domain",
            header: Translations.DomainAccessText,
            command: "Pit.Studio.ShowDomain",
            parentMenu: "Pit.Studio.View",
            icon: "ClassIcon",
            group: null,
            priority: 0,
            canShow: null);
    }

    public void RegisterPropertyTemplates(IPropertyTemplateRegistry registry)
    {
        // Loads PropertyTemplates.xaml from this assembly's resources, using the namespace as the
        // assembly name in the pack URI, and takes the entry keyed RemoteClassTemplate.
        var template = new ResourceDictionary
        {
            Source = new Uri($"pack://application:,,,/{GetType().Namespace};component/Resources/PropertyTemplates.xaml")
        }["RemoteClassTemplate"];

        // Binds that template to properties of type Reference<RemoteClass>;
        // UnregisterPropertyTemplates removes it by the same id.
        registry.RegisterPropertyTemplate<Reference<RemoteClass>>("Pit.Studio.RemoteClassTemplate", template);
    }

    public void RegisterServices(IServiceRegistry registry)
    {
        // Transient registrations give each resolution a new instance.
        registry.RegisterTransient<ClassExplorer>();
        registry.RegisterTransient<ClassExplorerViewModel>();
        registry.RegisterTransient<WebServiceSettingsForm>();
        registry.RegisterTransient<WebServiceSettingsViewModel>();
    }

    public void RegisterOptions(IOptionsRegistry registry)
    {
        // This id is the one ClassExplorerViewModel passes to ShowSettings to open the web service
        // settings.
        registry.RegisterOptionsForm<WebServiceSettingsForm>("Pit.Studio.WebService", Translations.WebService, 3000);
    }

    public void RegisterWindows(IWindowRegistry registry)
    {
        // This id must match the ShowWindow call in ShowDomain and ClassExplorerViewModel.Id.
        registry.RegisterWindow<ClassExplorer>("Pit.Studio.ClassExplorer");
    }

    public void UnregisterCommands(ICommandRegistry registry)
    {
        registry.UnregisterCommand("Pit.Studio.ShowDomain");
    }

    public void UnregisterMenus(IMenuRegistry registry)
    {
        registry.UnregisterMenu("Pit.Studio.View.Domain");
    }

    public void UnregisterPropertyTemplates(IPropertyTemplateRegistry registry)
    {
        registry.UnregisterPropertyTemplate("Pit.Studio.RemoteClassTemplate");
    }

    public void UnregisterOptions(IOptionsRegistry registry)
    {
        registry.UnregisterOptionsForm("Pit.Studio.WebService");
    }

    public void UnregisterWindows(IWindowRegistry registry)
    {
        registry.UnregisterWindow("Pit.Studio.ClassExplorer");
    }

    private void ShowDomain()
    {
        // Ask the presenter hierarchy to show the registered Class Explorer window
        _presenter?.ShowWindow("Pit.Studio.ClassExplorer");
    }
}
