/*
 * Exposes a cockpit entity to selection and the property inspector. Name, type name and icon are
 * reported for display, and the entity's custom properties are passed straight through. Renaming
 * and translation are reported as unsupported.
 */
using System;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Web.CockpitEditor.Resources;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.CockpitEditor
{
    /// <summary>
    /// A wrapper around a <see cref="Cockpit"/> entity.
    /// Supports the selection of a Cockpit.
    /// </summary>
    public class CockpitViewModel : ObservableObject, IInspectableCustomProperties, IInspectable
    {
        /// <summary>
        /// Starts as an empty array so Properties is not null before anything is assigned; the
        /// private setter raises change notification through SetProperty.
        /// </summary>
        private PropertyDefinition[] _properties = Array.Empty<PropertyDefinition>();

        public CockpitViewModel(Cockpit cockpit)
        {
            Cockpit = cockpit;
        }

        private Cockpit Cockpit { get; }

        /// <summary>
        /// Read from the entity on each access rather than cached.
        /// </summary>
        public string Name => Cockpit.Name;

        public string TypeName => Translations.Cockpit;

        public string Icon => "CockpitIcon";

        public bool CanBeTranslated => false;

        public bool CanBeRenamed => false;

        public solroFen.Studio.Core.Entities.Entity Entity => Cockpit;

        public PropertyDefinition[] Properties { get => _properties; private set => SetProperty(ref _properties, value); }

        public bool SupportsCustomProperties => true;

        /// <summary>
        /// Returns the entity's own collection, so changes made through it affect the cockpit
        /// itself.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Core.Entities.CustomProperty> CustomProperties => Cockpit.CustomProperties;

        public void BuildProperties()
        {
        }
    }
}
