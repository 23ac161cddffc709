/*
 * Registers the cockpit editor's context menu entries on the given menu manager and returns that
 * same manager. An Add submenu is shown only when all selected items share one exact view model
 * type and that type is a chart or a tile group. Each child entry names a command and has its own
 * condition on the selected items. Delete is registered without a when condition.
 */
using System.Linq;
using solroFen.Studio.Core.Menus;

namespace solroFen.Studio.Web.CockpitEditor
{
    internal class ContextMenuBuilder
    {
        private readonly CockpitEditorViewModel _editor;

        public ContextMenuBuilder(CockpitEditorViewModel editor)
        {
            _editor = editor;
        }

        internal MenuManager Build(MenuManager contextMenu)
        {
            // Distinct over GetType compares exact types: selecting a class chart and a donut
            // chart together gives two distinct types, so the submenu is hidden even if each alone
            // would show it.
            contextMenu.RegisterMenu("CockpitEditor.Add", Resources.Translations.AddAccessText,
                string.Empty, when: ctx => _editor.SelectedItems.Any() && _editor.SelectedItems.Select(i => i.GetType()).Distinct().Count() == 1 &&
                (_editor.SelectedItems.First() is CockpitItems.Charts.ChartViewModel ||
                    _editor.SelectedItems.First() is CockpitItems.Tiles.TileGroupViewModel));

            // Any() is required because All returns true for an empty selection, which would
            // otherwise show the entry with nothing selected.
            contextMenu.RegisterMenu("CockpitEditor.Add.NewButton", Resources.Translations.ButtonAccessText,
                "Pit.Studio.Web.CreateChartButton", parentId: "CockpitEditor.Add", "ButtonIcon",
                when: ctx => _editor.SelectedItems.Any() && _editor.SelectedItems.All(e => e is CockpitItems.Charts.ChartViewModel));

            contextMenu.RegisterMenu("CockpitEditor.Add.NewTile", Resources.Translations.TileAccessText, "Pit.Studio.Web.CreateTile", parentId: "CockpitEditor.Add", "ButtonIcon",
                when: ctx => _editor.SelectedItems.Any() && _editor.SelectedItems.All(e => e is CockpitItems.Tiles.TileGroupViewModel));

            // Tests the concrete class chart view model, whereas the button entry above tests
            // ChartViewModel.
            contextMenu.RegisterMenu("CockpitEditor.Add.NewClassSegment", Resources.Translations.SegmentAccessText, "Pit.Studio.Web.CreateClassSegment", parentId: "CockpitEditor.Add", "BarChartSegmentIcon",
                when: ctx => _editor.SelectedItems.Any() && _editor.SelectedItems.All(e => e is CockpitItems.Charts.ClassChartViewModel));

            contextMenu.RegisterMenu("CockpitEditor.Add.NewDonutSegment", Resources.Translations.SegmentAccessText, "Pit.Studio.Web.CreateDonutSegment", parentId: "CockpitEditor.Add", "DonutSegmentIcon",
                when: ctx => _editor.SelectedItems.Any() && _editor.SelectedItems.All(e => e is CockpitItems.Charts.DonutChartViewModel));

            contextMenu.RegisterMenu("CockpitEditor.Delete", Resources.Translations.DeleteAccessText, "Pit.Studio.Delete", icon: "DeleteIcon", group: "7_CopyPaste", priority: 300);

            return contextMenu;
        }
    }
}
