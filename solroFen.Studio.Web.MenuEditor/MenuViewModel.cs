/*
 * Exposes the menu root entity to the inspector with a fixed type name and icon. Its custom
 * properties come straight from the Menu.
 */
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.MenuEditor
{
    public class MenuViewModel : ObservableObject, IInspectableCustomProperties
    {
        /// <summary>
        /// BuildProperties does nothing, so this array stays empty and the menu shows no properties
        /// besides its custom ones.
        /// </summary>
        private PropertyDefinition[] _properties = [];

        public MenuViewModel(Menu menu)
        {
            Menu = menu;
        }

        /// <summary>
        /// Read-only, in line with CanBeRenamed being false.
        /// </summary>
        public string Name => Menu.Name;
        public string TypeName => Resources.Translations.Menu;
        public string Icon => "MenuIcon";

        public bool CanBeTranslated => false;
        public bool CanBeRenamed => false;

        public Entity Entity => Menu;
        public PropertyDefinition[] Properties
        {
            get
            {
                return _properties;
            }
            private set
            {
                SetProperty(ref _properties, value);
            }
        }

        public bool SupportsCustomProperties => true;
        public ObservableCollection<CustomProperty> CustomProperties => Menu.CustomProperties;

        private Menu Menu { get; }

        public void BuildProperties()
        {
        }
    }
}
