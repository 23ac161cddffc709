/*
 * Plugs the cockpit editor into the studio through the command, menu and document contributor
 * interfaces, with each Register method paired with an Unregister method that removes the same
 * keys. Nine commands add cockpit elements and carry Shift+Alt shortcuts, and a tenth creates a
 * cockpit file through the injected file creator. Menu entries under "Pit.Studio.Edit.Add" invoke
 * the nine element commands by key. Each entry is gated by a check that the active panel is the
 * editor registered for ".scp" files. That editor id, Name and CockpitEditorManager.Id are the
 * same string, which ties menus, document registration and unregistration together.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Web.CockpitEditor.Resources;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.FileStorage;

namespace solroFen.Studio.Web.CockpitEditor;

public class CockpitEditorComponent : IComponent, ICommandContributor, IMenuContributor, IDocumentContributor
{
    /// <summary>
    /// Stays null until Initialize runs. The CreateCockpit lambda reads it when the command is
    /// invoked, not when it is registered, so Initialize may run before or after RegisterCommands.
    /// </summary>
    private IFileCreator? _fileCreator;

    /// <summary>
    /// Resolves to the namespace "solroFen.Studio.Web.CockpitEditor", which is the same string as
    /// the editor id in RegisterDocuments, so UnregisterDocuments removes that editor. Renaming the
    /// namespace would break the match.
    /// </summary>
    public string Name => typeof(CockpitEditorComponent).Namespace ?? string.Empty;

    /// <summary>
    /// The command that adds a cockpit file (the editor's document creation entry) does nothing
    /// until this has supplied the creator.
    /// </summary>
    public void Initialize(IFileCreator fileCreator)
    {
        _fileCreator = fileCreator;
    }

    public void RegisterCommands(ICommandRegistry registry)
    {
        // The command objects are static members of CockpitEditor, so every registration shares
        // the same instances. Each key string here must equal the command key in RegisterMenus and
        // the key in UnregisterCommands.
        registry.RegisterCommand("Pit.Studio.Web.CreateTeaser", CockpitEditor.CreateTeaserCommand, "Shift+Alt+T");
        registry.RegisterCommand("Pit.Studio.Web.CreateChartButton", CockpitEditor.CreateButtonCommand, "Shift+Alt+B");
        registry.RegisterCommand("Pit.Studio.Web.CreateTileGroup", CockpitEditor.CreateTileGroupCommand, "Shift+Alt+G");
        registry.RegisterCommand("Pit.Studio.Web.CreateTile", CockpitEditor.CreateTileCommand, "Shift+Alt+H");
        registry.RegisterCommand("Pit.Studio.Web.CreateClassChart", CockpitEditor.CreateClassChartCommand, "Shift+Alt+O");
        registry.RegisterCommand("Pit.Studio.Web.CreateClassSegment", CockpitEditor.CreateClassSegmentCommand, "Shift+Alt+P");
        registry.RegisterCommand("Pit.Studio.Web.CreateDonutChart", CockpitEditor.CreateDonutChartCommand, "Shift+Alt+R");
        registry.RegisterCommand("Pit.Studio.Web.CreateDonutSegment", CockpitEditor.CreateDonutSegmentCommand,"Shift+Alt+E");
        registry.RegisterCommand("Pit.Studio.Web.CreateNumericValueChart", CockpitEditor.CreateNumericValueChartCommand, "Shift+Alt+N");
        // Registered without a shortcut or a menu entry from this class.
        registry.RegisterCommand(WebConstants.Commands.CreateCockpit, new Command(() => _fileCreator?.CreateCockpitFile()));
    }

    public void UnregisterCommands(ICommandRegistry registry)
    {
        // These keys mirror RegisterCommands one for one. A key left out here stays registered
        // after the component is removed.
        registry.UnregisterCommand("Pit.Studio.Web.CreateTeaser");
        registry.UnregisterCommand("Pit.Studio.Web.CreateChartButton");
        registry.UnregisterCommand("Pit.Studio.Web.CreateTileGroup");
        registry.UnregisterCommand("Pit.Studio.Web.CreateTile");
        registry.UnregisterCommand("Pit.Studio.Web.CreateClassChart");
        registry.UnregisterCommand("Pit.Studio.Web.CreateClassSegment");
        registry.UnregisterCommand("Pit.Studio.Web.CreateDonutChart");
        registry.UnregisterCommand("Pit.Studio.Web.CreateDonutSegment");
        registry.UnregisterCommand("Pit.Studio.Web.CreateNumericValueChart");
        registry.UnregisterCommand(WebConstants.Commands.CreateCockpit);
    }

    public void RegisterMenus(IMenuRegistry registry)
    {
        // Compares the active panel with the editor id string used in RegisterDocuments, so all
        // nine Add entries share one condition tied to the cockpit editor.
        bool CanCreate(StudioContext ctx) => ctx.Docking.ActivePanel == "solroFen.Studio.Web.CockpitEditor";

        // Every entry has parent "Pit.Studio.Edit.Add" and group "0_General", and the integer
        // rises by 10 per entry, from 0 to 80.
        registry.RegisterMenu("Pit.Studio.Edit.Add.Teaser", Translations.TeaserAccessText, "Pit.Studio.Web.CreateTeaser", "Pit.Studio.Edit.Add", "ImageIcon", "0_General", 0, CanCreate);
        registry.RegisterMenu("Pit.Studio.Edit.Add.ChartButton", Translations.ButtonAccessText, "Pit.Studio.Web.CreateChartButton", "Pit.Studio.Edit.Add", "ButtonIcon", "0_General", 10, CanCreate);
        registry.RegisterMenu("Pit.Studio.Edit.Add.TileGroup", Translations.TileGroupAccessText, "Pit.Studio.Web.CreateTileGroup", "Pit.Studio.Edit.Add", "TileGroupIcon", "0_General", 20, CanCreate);
        registry.RegisterMenu("Pit.Studio.Edit.Add.Tile", Translations.TileAccessText, "Pit.Studio.Web.CreateTile", "Pit.Studio.Edit.Add", "ButtonIcon", "0_General", 30, CanCreate);
        registry.RegisterMenu("Pit.Studio.Edit.Add.ClassChart", Translations.ClassChartAccessText, "Pit.Studio.Web.CreateClassChart", "Pit.Studio.Edit.Add", "BarChartIcon", "0_General", 40, CanCreate);
        registry.RegisterMenu("Pit.Studio.Edit.Add.ClassSegment", Translations.ClassSegmentAccessText, "Pit.Studio.Web.CreateClassSegment", "Pit.Studio.Edit.Add", "BarChartSegmentIcon", "0_General", 50, CanCreate);
        registry.RegisterMenu("Pit.Studio.Edit.Add.NumericValueChart", Translations.NumericValueChartAccessText, "Pit.Studio.Web.CreateNumericValueChart", "Pit.Studio.Edit.Add", "BarChartIcon", "0_General", 60, CanCreate);
        registry.RegisterMenu("Pit.Studio.Edit.Add.DonutChart", Translations.DonutChartAccessText, "Pit.Studio.Web.CreateDonutChart", "Pit.Studio.Edit.Add", "DonutChartIcon", "0_General", 70, CanCreate);
        registry.RegisterMenu("Pit.Studio.Edit.Add.DonutSegment", Translations.DonutSegmentAccessText, "Pit.Studio.Web.CreateDonutSegment", "Pit.Studio.Edit.Add", "DonutSegmentIcon", "0_General", 80, CanCreate);
    }

    public void UnregisterMenus(IMenuRegistry registry)
    {
        // These keys mirror RegisterMenus. There is no menu key for CreateCockpit, because none
        // was registered.
        registry.UnregisterMenu("Pit.Studio.Edit.Add.Teaser");
        registry.UnregisterMenu("Pit.Studio.Edit.Add.ChartButton");
        registry.UnregisterMenu("Pit.Studio.Edit.Add.TileGroup");
        registry.UnregisterMenu("Pit.Studio.Edit.Add.Tile");
        registry.UnregisterMenu("Pit.Studio.Edit.Add.ClassChart");
        registry.UnregisterMenu("Pit.Studio.Edit.Add.ClassSegment");
        registry.UnregisterMenu("Pit.Studio.Edit.Add.NumericValueChart");
        registry.UnregisterMenu("Pit.Studio.Edit.Add.DonutChart");
        registry.UnregisterMenu("Pit.Studio.Edit.Add.DonutSegment");
    }

    public void RegisterDocuments(IDocumentRegistry registry)
    {
        // Pairs the entity type with its manager for ".scp" files under the literal id, which
        // equals Name.
        registry.RegisterEditor<Entities.CockpitEditor, CockpitEditorManager>("solroFen.Studio.Web.CockpitEditor", ".scp");
    }

    public void UnregisterDocuments(IDocumentRegistry registry)
    {
        // Uses Name rather than the literal, so this only removes the editor while the namespace
        // and the id string stay equal.
        registry.UnregisterEditor(Name);
    }
}
