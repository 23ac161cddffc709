/*
 * Base for editor view models whose model is bound to a domain class. It keeps a
 * Reference<DomainClass> in step with the model's Binding in both directions. Changes raised by
 * the reference are copied into the model, and a model change named Binding is copied back into
 * the reference.
 */
using System;
using System.Linq;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base
{
    public abstract class DataboundViewViewModel<T> : WebWorkflowItemViewModel<T> where T : DataboundView
    {
        public DataboundViewViewModel(WebWorkflowEditorViewModel editor, T databoundView)
            : base(editor, databoundView)
        {
            DataboundView = databoundView;
            // GetAllClasses is passed as a delegate, so the class list is read whenever the
            // selector calls it, not once at construction.
            var selector = new EntitySelector<DomainClass>(GetAllClasses);
            Binding = new Reference<DomainClass>(selector.SelectEntity, DataboundView.Binding);
            // Any property change raised by the reference, not only one for ReferencedItem, copies
            // the referenced item into the model.
            Binding.PropertyChanged += Binding_PropertyChanged;
        }

        public DataboundView DataboundView { get; }
        public Reference<DomainClass> Binding { get; }

        protected override System.Collections.Generic.List<PropertyDefinition> BuildPropertiesOverride()
        {
            var properties = base.BuildPropertiesOverride();
            properties.Add(new PropertyDefinition(nameof(Binding), Translations.Binding, Translations.BindingDescription, "ClassIcon"));
            return properties;
        }

        private void Binding_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnBindingChanged();
        }

        /// <summary>
        /// If an override skips the base call, the model no longer receives the new binding.
        /// </summary>
        protected virtual void OnBindingChanged()
        {
            DataboundView.Binding = Binding.ReferencedItem;
        }

        private DomainClass[] GetAllClasses()
        {
            return DataboundView.Project.Solution.Classes.ToArray() ?? Array.Empty<DomainClass>();
        }

        protected override void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.Model_PropertyChanged(sender, e);
            // Relies on the model's property and this view model's property both being named
            // Binding.
            if (e.PropertyName == nameof(Binding))
            {
                Binding.ReferencedItem = DataboundView.Binding;
            }
        }
    }
}
