/*
 * Hooks the domain explorer into the studio host. It registers the explorer's services, two
 * commands, a View menu entry, a property template, an options page and a dockable window. The
 * menu entry runs the show-domain command, which asks the presenter captured in Initialize to open
 * the window registered as Pit.Studio.ClassExplorer, so those ids must stay in step. Every
 * registration except the services has an unregister method that removes it by the same id.
 */
using System.Windows;
using GongSolutions.Wpf.DragDrop;
using solroFen.Studio.Core.ClassExplorer;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.DomainExplorer.AddAttribute;
using solroFen.Studio.Core.DomainExplorer.AddClass;
using solroFen.Studio.Core.DomainExplorer.Properties;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;

namespace solroFen.Studio.Core.DomainExplorer;

public class DomainExplorerComponent : IComponent, IWindowContributor, IMenuContributor,
  ICommandContributor, IOptionsContributor, IPropertyTemplateContributor,
  IServiceContributor
{
  /// <summary>
  /// Null until Initialize runs; ShowDomain uses a null-conditional call, so before then the
  /// command does nothing.
  /// </summary>
  private IWindowPresenter _presenter;

  public void Initialize(IWindowPresenter presenter) =>
    _presenter = presenter;

  /// <summary>
  /// The component is named after its namespace, here solroFen.Studio.Core.DomainExplorer.
  /// </summary>
  public string Name => typeof(DomainExplorerComponent).Namespace ?? string.Empty;

  public void RegisterServices(IServiceRegistry registry)
  {
    registry.RegisterTransient<DomainExplorer>();
    registry.RegisterTransient<DomainExplorerViewModel>();
    registry.RegisterTransient<WebServiceSettingsForm>();
    registry.RegisterTransient<WebServiceSettingsViewModel>();
    registry.RegisterService<IDomainPresenter, DomainPresenter>();
  }

  public void RegisterCommands(ICommandRegistry registry)
  {
    // The add-attribute command is a static member of DomainExplorer, so every registration shares
    // one command instance.
    registry.RegisterCommand("Pit.Studio.ClassExplorer.AddAttribute", DomainExplorer.AddAttributeCommand);
    // This id is the commandId of the View menu entry below, so choosing the menu item calls
    // ShowDomain.
    registry.RegisterCommand("Pit.Studio.ShowDomain", new Command(ShowDomain));
  }

  public void UnregisterCommands(ICommandRegistry registry)
  {
    registry.UnregisterCommand("Pit.Studio.ClassExplorer.AddAttribute");
    registry.UnregisterCommand("Pit.Studio.ShowDomain");
  }

  public void RegisterMenus(IMenuRegistry registry)
  {
    registry.RegisterMenu(
      id: "Pit.Studio.View.Domain",
      title: Translations.DomainAccessText,
      commandId: "Pit.Studio.ShowDomain",
      parentId: "Pit.Studio.View",
      icon: "ClassIcon");
  }

  public void UnregisterMenus(IMenuRegistry registry) =>
    registry.UnregisterMenu("Pit.Studio.View.Domain");

  public void RegisterPropertyTemplates(IPropertyTemplateRegistry registry)
  {
    // The pack URI uses the namespace as the assembly name, so the lookup works only while the two
    // match; the template is taken from the dictionary by the key ExternalClassTemplate.
    var template = new ResourceDictionary
    {
      Source =
        new Uri(
          $"pack://application:,,,/{GetType().Namespace};component/Properties/PropertyTemplates.xaml")
    }["ExternalClassTemplate"];

    // The template is bound to properties of type Reference<ExternalClass>.
    registry.RegisterPropertyTemplate<Reference<ExternalClass>>("Pit.Studio.ExternalClassTemplate", template);
  }

  public void UnregisterPropertyTemplates(IPropertyTemplateRegistry registry)
  {
    registry.UnregisterPropertyTemplate("Pit.Studio.ExternalClassTemplate");
  }

  public void RegisterOptions(IOptionsRegistry registry)
  {
    // The view model's OpenSettings opens this form by the same id, Pit.Studio.WebService.
    registry.RegisterOptionsForm<WebServiceSettingsForm>("Pit.Studio.WebService", Translations.DataSource, 3000);
  }

  public void UnregisterOptions(IOptionsRegistry registry)
  {
    registry.UnregisterOptionsForm("Pit.Studio.WebService");
  }

  public void RegisterWindows(IWindowRegistry registry)
  {
    // This id must equal DomainExplorerViewModel.Id and the id that ShowDomain passes to the
    // presenter.
    registry.RegisterWindow<DomainExplorer>("Pit.Studio.ClassExplorer");
  }

  public void UnregisterWindows(IWindowRegistry registry)
  {
    registry.UnregisterWindow("Pit.Studio.ClassExplorer");
  }

  private void ShowDomain()
  {
    _presenter?.ShowWindow("Pit.Studio.ClassExplorer");
  }
}
