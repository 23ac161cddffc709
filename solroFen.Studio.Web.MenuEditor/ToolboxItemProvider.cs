/*
 * Supplies the editor toolbox with a single menu item entry. Dropping it uses a MenuItemData
 * prototype whose Name is preset to "MenuItem".
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Web.FileStorage.DataClasses;
using Resources = solroFen.Studio.Web.MenuEditor.Resources;

namespace solroFen.Studio.Web.MenuEditor
{
    internal class ToolBoxItemProvider
    {
        /// <summary>
        /// Returns a new array on every call, so callers never share the prototype instance.
        /// </summary>
        internal ToolboxItemDefinition[] CreateToolboxItems()
        {
            return new[]
            {
                new ToolboxItemDefinition()
                {
                    Name = Resources.Translations.MenuItem,
                    Description = Resources.Translations.MenuItemDescription,
                    Category = Resources.Translations.General,
                    Icon = "MenuItemIcon",
                    Prototype = new MenuItemData()
                    {
                        Name = "MenuItem"
                    }
                }
            };
        }
    }
}
