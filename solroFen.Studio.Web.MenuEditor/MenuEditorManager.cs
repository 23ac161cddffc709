/*
 * Editor manager for menu files in web projects. CreateEditor pairs a new Entities.MenuEditor
 * document with a MenuEditor view, whose view model receives a new MenuManager, the injected
 * services and this manager. LoadAsync fills the document's Menu from the repository, and Save
 * writes it back and clears IsModified. Both return quietly when given another editor type.
 * Loading also returns when the repository yields no menu, so Menu can stay null, and Save then
 * writes nothing.
 */
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Properties;
using System;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.MenuEditor;

/// <summary>
/// Repräsentiert den Manager, welcher die Menüs laden und speichern kann.
/// </summary>
public class MenuEditorManager : IEditorManager
{
    #region Members

    /// <summary>
    /// _repository serves LoadAsync and Save, _commandManager and _studioContext build each
    /// MenuManager, and the other five go straight to the view model.
    /// </summary>
    private readonly IMenuRepository _repository;
    private readonly IWebWorkflowRepository _workflowRepository;
    private readonly IMenuItemManager _menuItemManager;
    private readonly ICommandManager _commandManager;
    private readonly StudioContext _studioContext;
    private readonly ITranslationManager _translationManager;
    private readonly IDocumentCloser _documentCloser;
    private readonly IDefaultValueManager _defaultValueManager;

    #endregion

    #region Constructors

    /// <summary>
    /// Erstellt eine neue Instanz der <see cref="MenuEditorManager"/>-Klasse.
    /// </summary>
    /// <param name="repository">Das <see cref="IMenuRepository"/>.</param>
    /// <param name="menuItemManager">der <see cref="IMenuItemManager"/>.</param>
    /// <param name="commandManager">Der zugrundeliegenden <see cref="ICommandManager"/>.</param>
    /// <param name="studioContext">Der zugrundeliegende <see cref="StudioContext"/>.</param>
    /// <param name="defaultValueManager">Der <see cref="IDefaultValueManager"/> mittels welchem Standard-Werte erzeugt werden.</param>
    public MenuEditorManager(IMenuRepository repository, IWebWorkflowRepository workflowRepository, IMenuItemManager menuItemManager, ICommandManager commandManager, StudioContext studioContext, ITranslationManager translationManager, IDocumentCloser documentCloser, IDefaultValueManager defaultValueManager)
    {
        _repository = repository;
        _workflowRepository = workflowRepository;
        _menuItemManager = menuItemManager;
        _commandManager = commandManager;
        _studioContext = studioContext;
        _translationManager = translationManager;
        _documentCloser = documentCloser;
        _defaultValueManager = defaultValueManager;

        DocumentCreationMenuEntry = new DocumentCreationMenuEntry("Pit.Studio.Project.CreateMenuFile", Resources.Translations.CreateMenuFileAccessText);
    }

    #endregion

    #region Public members

    /// <inheritdoc />
    public string Id => "solroFen.Studio.Web.MenuEditor";

    /// <inheritdoc />
    public string Name => Translations.MenuEditor;

    /// <inheritdoc />
    public string Icon => "MenuFileIcon";

    /// <inheritdoc />
    public Type ProjectType => typeof(WebProject);

    /// <inheritdoc />
    public DocumentCreationMenuEntry DocumentCreationMenuEntry { get; }

    #endregion

    #region Methods

    /// <inheritdoc />
    public EditorCreationResult CreateEditor(FileAsset file)
    {
        var menuEditor = new Entities.MenuEditor(file);
        // Each editor gets its own MenuManager instance, which is not shared with other open
        // editors.
        var menuManager = new MenuManager(_commandManager, _studioContext);

        // The same Entities.MenuEditor goes to the view model and into the result, so the view and
        // the host work on one object.
        var content = new MenuEditor(new MenuEditorViewModel(menuEditor, menuManager, this, _menuItemManager, _defaultValueManager, _workflowRepository, _translationManager, _documentCloser));
        return new EditorCreationResult(content, menuEditor);
    }


    /// <inheritdoc />
    public async Task LoadAsync(Core.Entities.Editor editor)
    {
        if (editor is not Entities.MenuEditor menuEditor)
        {
            return;
        }

        // The menu is read from the editor's File. A null result leaves any earlier Menu as it
        // was.
        var menu = await _repository.LoadMenuAsync(editor.File);
        if (menu is null)
        {
            return;
        }
        menuEditor.Menu = menu;
    }

    /// <inheritdoc />
    public void Save(Core.Entities.Editor editor)
    {
        // If the editor is another type or has no Menu yet, nothing is written and IsModified
        // keeps its value.
        if (editor is not Entities.MenuEditor menu || menu.Menu == null)
        {
            return;
        }

        _repository.SaveMenu(menu.Menu, editor.File);

        // IsModified is cleared only after SaveMenu returns. If SaveMenu throws, the flag stays
        // set.
        editor.IsModified = false;
    }

    #endregion
}
