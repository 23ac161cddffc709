/*
 * Base for the nodes of the menu editor tree. It wraps a MenuObject entity and exposes it to the
 * inspector, together with its custom properties and a property list. Subclasses add their entries
 * by overriding BuildPropertiesInternal. Properties only changes when BuildProperties is called,
 * which raises a change notification for the new array.
 */
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Entities;
using System.Collections.Generic;
using System;

namespace solroFen.Studio.Web.MenuEditor
{
    public abstract class MenuObjectViewModel : HierarchyObject<MenuObjectViewModel>, IInspectableCustomProperties
    {
        private bool _isEnabled;
        private PropertyDefinition[] _properties;

        protected MenuObjectViewModel(MenuObject menuObject)
        {
            MenuObject = menuObject;
            _isEnabled = true;
            Title = string.Empty;
            // Starts as an empty array, so the inspector sees no properties until BuildProperties
            // runs.
            _properties = Array.Empty<PropertyDefinition>();
        }

        public Entity Entity => MenuObject;

        public abstract string TypeName { get; }
        public abstract string Icon { get; }

        public MenuObject MenuObject { get; }

        public virtual bool CanBeTranslated => false;

        public virtual bool CanBeInspected => true;

        public virtual bool SupportsCustomProperties => true;

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                SetProperty(ref _isEnabled, value);
            }
        }

        public string Title { get; set; }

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

        public ObservableCollection<CustomProperty> CustomProperties => MenuObject.CustomProperties;

        /// <summary>
        /// Builds a fresh list on every call and replaces the whole array, rather than editing the
        /// current one in place.
        /// </summary>
        public void BuildProperties()
        {
            Properties = BuildPropertiesInternal().ToArray();
        }

        protected virtual List<PropertyDefinition> BuildPropertiesInternal()
        {
            return new List<PropertyDefinition>();
        }

        /// <summary>
        /// Maps the inspector's Name to the hierarchy node's Name.
        /// </summary>
        string IInspectable.Name => base.Name;
    }
}
