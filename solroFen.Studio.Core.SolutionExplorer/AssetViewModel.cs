/*
 * Adds the clipboard, delete, rename and properties entries that asset view models share to the
 * solution-item context menu. The base class builds its own list first, and this override appends
 * six definitions to it. Subclasses get these entries without repeating them.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.SolutionExplorer.Resources;
using System.Collections.Generic;

namespace solroFen.Studio.Core.SolutionExplorer
{
    public abstract class AssetViewModel : SolutionItemViewModel
    {
        public AssetViewModel(Asset asset) : base(asset)
        {
        }

        protected override List<MenuDefinition> BuildContextMenuInternal()
        {
            // The inherited entries come first, and the list returned by the base is the one
            // extended.
            List<MenuDefinition> items = base.BuildContextMenuInternal();

            // Five entries share the "7_CopyPaste" value and differ in the trailing number (none,
            // then 100 to 400). The properties entry alone uses "9_Properties".
            items.AddRange(new[]
            {
                new MenuDefinition("SolutionExplorer.Cut", Translations.MenuCut, null, "Pit.Studio.Cut" , "CutIcon", "7_CopyPaste"),
                new MenuDefinition("SolutionExplorer.Copy", Translations.MenuCopy, null, "Pit.Studio.Copy" , "CopyIcon", "7_CopyPaste", 100),
                new MenuDefinition("SolutionExplorer.Paste", Translations.MenuPaste, null, "Pit.Studio.Paste" , "PasteIcon", "7_CopyPaste", 200),
                new MenuDefinition("SolutionExplorer.Delete", Translations.MenuDelete, null, "Pit.Studio.Delete" , "DeleteIcon", "7_CopyPaste", 300),
                new MenuDefinition("SolutionExplorer.Edit", Translations.MenuEdit, null, "Pit.Studio.BeginEdit" , "EditIcon", "7_CopyPaste", 400),
                new MenuDefinition("SolutionExplorer.ShowProperties", Translations.MenuProperties, null, "Pit.Studio.ShowProperties", "PropertiesIcon", "9_Properties")
            });

            return items;
        }
    }
}
