/*
 * Turns a deserialized JSON menu into a menu entity, stores it in a newly created menu file on a
 * web project, and returns the issues raised along the way. ImportMenu creates the file first,
 * then passes each top-level item to ImportMenuItem. ImportMenuItem recurses through children, and
 * each level adds its own issues to its parent's list. The menu is saved only after all items and
 * the menu's custom properties are attached, and the file is then set as the project's main menu.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Results;
using solroFen.Studio.Web.Import.Resources;
using solroFen.Studio.Web.Import.WorkflowItems;
using solroFen.Studio.Web.Json;
using Menu = solroFen.Studio.Web.Json.Menu;
using MenuItem = solroFen.Studio.Web.Json.MenuItem;

namespace solroFen.Studio.Web.Import;

public class MenuImporter
{
    private readonly IMenuRepository _menuRepository;
    private readonly IconImporter _iconImporter;
    private readonly ActionImporter _actionImporter;
    private readonly CustomPropertyImporter _customPropertyImporter;

    /// <summary>
    /// The icon, action and custom-property importers are built here, and only the action importer
    /// uses config and modeConverter.
    /// </summary>
    public MenuImporter(IMenuRepository menuRepository, IModeConverter modeConverter, Config config)
    {
        _menuRepository = menuRepository;
        _iconImporter = new IconImporter();
        _actionImporter = new ActionImporter(config, modeConverter);
        _customPropertyImporter = new CustomPropertyImporter();
    }

    /// <summary>
    /// Returns an empty array without creating any file when jsonMenu is null or the project is not
    /// a WebProject.
    /// </summary>
    public ImportIssue[] ImportMenu(Menu jsonMenu, Project project)
    {
        if (jsonMenu == null)
        {
            return [];
        }

        if(project is not WebProject webProject)
        {
            return [];
        }

        // The file is created before the items are imported so the Menu entity can be built on it.
        FileAsset menuFile = _menuRepository.CreateMenuFile(Translations.MainMenuName, webProject.Root);

        var menu = new Entities.Menu(menuFile);

        List<ImportIssue> importIssues = new();

        foreach (var mainItem in jsonMenu.Main)
        {
            var importResult = ImportMenuItem(mainItem, menu);
            menu.Items.Add(importResult.Result);
            importIssues.AddRange(importResult.Issues);
        }

        _customPropertyImporter.ImportCustomProperties(menu, jsonMenu.CustomProperties);

        // Saving after the loop and custom properties means the stored file holds the whole tree.
        _menuRepository.SaveMenu(menu, menuFile);

        webProject.MainMenuFile = menuFile;

        return importIssues.ToArray();
    }

    /// <summary>
    /// Every nested item gets the same root menu, and an item's action issues come before the
    /// issues of its children, in child order.
    /// </summary>
    private ImportResult<Entities.MenuItem> ImportMenuItem(MenuItem jsonMenuItem, Entities.Menu menu)
    {
        var issues = new List<ImportIssue>();

        var menuItem = new Entities.MenuItem(menu)
        {
            Name = jsonMenuItem.Name,
            MenuIcon = _iconImporter.ImportIcon(jsonMenuItem.Icon),
        };

        // When Action is null, no action importer is called and menuItem.Action is left at its
        // default.
        if (jsonMenuItem.Action is not null)
        {
            var importResult = _actionImporter.ImportMenuAction(jsonMenuItem.Action, menuItem);
            menuItem.Action = importResult.Result;
            issues.AddRange(importResult.Issues);
        }

        foreach (var userRole in jsonMenuItem.UserRoles)
        {
            // Each role string becomes its own UserRole, and duplicate names are not merged.
            menuItem.UserRoles.Add(new UserRole() { Name = userRole });
        }

        foreach (var child in jsonMenuItem.Children)
        {
            var importResult = ImportMenuItem(child, menu);
            menuItem.Children.Add(importResult.Result);
            issues.AddRange(importResult.Issues);
        }

        _customPropertyImporter.ImportCustomProperties(menuItem, jsonMenuItem.CustomProperties);

        return new ImportResult<Entities.MenuItem>(menuItem, issues);
    }
}
