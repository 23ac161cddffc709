/*
 * Plugs the menu editor into the studio through the contributor interfaces. It registers a .smn
 * document editor backed by MenuEditorManager, the create-item and create-filter routed commands
 * plus a create-menu command, an entry under Pit.Studio.Edit.Add, the ActionType property
 * template, and the manager as a service. Each Register method has an Unregister counterpart that
 * removes the same ids. The create-menu command reads the file creator only when it runs, so
 * Initialize may be called after RegisterCommands.
 */
using System;
using System.ComponentModel;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities.Properties;

namespace solroFen.Studio.Web.MenuEditor;

/// <summary>
/// Übernimmt die Registrierung des MenuEditors.
/// </summary>
public class MenuEditorComponent : Core.Contract.IComponent,
                                   IDocumentContributor,
                                   ICommandContributor,
                                   IMenuContributor,
                                   IPropertyTemplateContributor,
                                   IServiceContributor
{
    #region Fields

    /// <summary>
    /// Set only by Initialize and read when the command executes, not when it is registered.
    /// </summary>
    private IFileCreator? _fileCreator;

    #endregion

    #region Properties

    /// <inheritdoc />
    public string Name => typeof(MenuEditorComponent).Namespace ?? string.Empty;

    #endregion

    #region Methods

    /// <summary>
    /// The command that adds a menu file (the editor's document creation entry) does nothing until
    /// this has supplied the creator.
    /// </summary>
    public void Initialize(IFileCreator fileCreator)
    {
        _fileCreator = fileCreator;
    }

    /// <inheritdoc />
    public void RegisterDocuments(IDocumentRegistry registry)
    {
        // The editor is registered under this literal, while UnregisterDocuments passes Name,
        // which is the namespace string. Removal matches only while the two strings stay equal.
        registry.RegisterEditor<Entities.MenuEditor, MenuEditorManager>("solroFen.Studio.Web.MenuEditor", ".smn");
    }

    /// <inheritdoc />
    public void UnregisterDocuments(IDocumentRegistry registry)
    {
        registry.UnregisterEditor(Name);
    }

    /// <inheritdoc />
    public void RegisterCommands(ICommandRegistry registry)
    {
        registry.RegisterCommand("Pit.Studio.Web.CreateMenuItem", MenuEditor.CreateMenuItemCommand);
        registry.RegisterCommand("Pit.Studio.Web.CreateFilter", MenuEditor.CreateFilterCommand);
        // The lambda captures this, so it sees whatever _fileCreator holds at execution time.
        // While it is still null, the ?. skips the call and the command does nothing.
        registry.RegisterCommand(WebConstants.Commands.CreateMenu, new Command(() => _fileCreator?.CreateMenuFile()));
    }

    /// <inheritdoc />
    public void UnregisterCommands(ICommandRegistry registry)
    {
        registry.UnregisterCommand("Pit.Studio.Web.CreateMenuItem");
        registry.UnregisterCommand("Pit.Studio.Web.CreateFilter");
        registry.UnregisterCommand(WebConstants.Commands.CreateMenu);
    }

    /// <inheritdoc />
    public void RegisterMenus(IMenuRegistry registry)
    {
        // The predicate shows the entry only while the active docking panel equals the editor id,
        // the same string as MenuEditorManager.Id.
        registry.RegisterMenu("Pit.Studio.Edit.Add.MenuItem", Resources.Translations.MenuItemAccessText, "Pit.Studio.Web.CreateMenuItem", "Pit.Studio.Edit.Add", "MenuItemIcon", "0_General", 0, ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.MenuEditor");
    }

    /// <inheritdoc />
    public void UnregisterMenus(IMenuRegistry registry)
    {
        registry.UnregisterMenu("Pit.Studio.Edit.Add.MenuItem");
    }

    /// <inheritdoc />
    public void RegisterPropertyTemplates(IPropertyTemplateRegistry registry)
    {
        var resourceDictionary = new System.Windows.ResourceDictionary { Source = new Uri("pack://application:,,,/" + typeof(MenuEditorComponent).Namespace + ";component/" + "Resources/PropertyTemplates.xaml") };
        var template = resourceDictionary["WebActionTypeTemplate"];
        // The template is bound to Entities.ActionType under an id that
        // UnregisterPropertyTemplates removes again.
        registry.RegisterPropertyTemplate<Entities.ActionType>("Pit.Studio.Web.ActionTypeTemplate", template);
    }

    /// <inheritdoc />
    public void UnregisterPropertyTemplates(IPropertyTemplateRegistry registry)
    {
        registry.UnregisterPropertyTemplate("Pit.Studio.Web.ActionTypeTemplate");
    }

    /// <inheritdoc />
    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<MenuEditorManager>();
    }

    #endregion
}
