/*
 * Chooses the container style for each menu child by its view-model type. The separator and normal
 * item styles come from a resource dictionary in this assembly, and any other item goes to the
 * base selector.
 */
namespace solroFen.Studio.Core.Menus
{
    public class MenuItemContainerStyleSelector : System.Windows.Controls.StyleSelector
    {
        private readonly System.Windows.ResourceDictionary _menuItemContainerStyles;

        public MenuItemContainerStyleSelector()
        {
            // Loaded once for each selector instance and reused for every item it styles.
            _menuItemContainerStyles = (System.Windows.ResourceDictionary)System.Windows.Application.LoadComponent(
                new System.Uri("/solroFen.Studio.Core.Menus;component/MenuItemContainerStyles.xaml", System.UriKind.Relative));
        }

        public override System.Windows.Style? SelectStyle(object item, System.Windows.DependencyObject container) => item switch
        {
            SeparatorViewModel _ => (System.Windows.Style)_menuItemContainerStyles["SeparatorMenuItemContainerStyle"],
            MenuItemViewModel _ => (System.Windows.Style)_menuItemContainerStyles["NormalMenuItemContainerStyle"],
            _ => base.SelectStyle(item, container)
        };
    }
}
