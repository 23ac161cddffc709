/*
 * Wraps a cockpit item as a widget for the editor. It exposes the widget's integer Width directly
 * to bindings, adds a slider property definition for it, and re-raises the model's Width change
 * notifications on this view model.
 */
using System.Collections.Generic;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Widgets
{
    public abstract class WidgetViewModel : CockpitItemViewModel
    {
        /// <summary>
        /// gets the widget
        /// </summary>
		public Widget Widget => this.CockpitItem as Widget;

        /// <summary>
        /// width
        /// </summary>
        public int Width
        {
            // Width reads the wrapped item through an "as" cast, so the item must be a Widget or
            // this access throws.
            get { return Widget.Width; }
            set { Widget.Width = value; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public WidgetViewModel(CockpitEditorViewModel editor, CockpitItem item) : base(editor, item)
        {
        }

        protected override List<PropertyDefinition> BuildPropertiesInternal()
        {
            List<PropertyDefinition> propertyDefinitions = base.BuildPropertiesInternal();

            // The Width slider is limited to 1 through 12 with a default of 3, and is appended
            // after the base class's definitions.
            propertyDefinitions.Add(new PropertyDefinition("Width", Resources.Translations.WidgetWidth, Resources.Translations.WidgetWidthDescription, "WidthIcon", Resources.Translations.General, -10, 0) { MinValue = 1, MaxValue = 12, DefaultValue = 3, PropertyTemplate = "Pit.Studio.IntegerSliderTemplate" });

            return propertyDefinitions;
        }

        protected override void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.Model_PropertyChanged(sender, e);
            
            // The base handler runs first, and only a Width change is re-raised under the same
            // name here.
            if (e.PropertyName == "Width")
            {
                RaisePropertyChanged("Width");
            }
        }
    }
}
