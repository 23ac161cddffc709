/*
 * Wraps a FindEntity action and exposes its domain class as an editable reference, which is listed
 * in the item's properties. Changes flow both ways: picking a class through the reference calls
 * the manager's SetClass, and a change to the model's Class is copied back into the reference.
 * Custom properties are turned off for this item, and it lists itself among its output items.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Find
{
    public class FindEntityViewModel : MobileRootWorkflowItemViewModel<Entities.FindEntity>
    {
        private readonly IFindEntityManager _manager;

        public FindEntityViewModel(MobileWorkflowEditorViewModel editor, Entities.FindEntity model, IFindEntityManager manager) : base(editor, model)
        {
            _manager = manager;

            // Class has only a getter, so it is created once here; _manager is stored first
            // because the reference's change handler calls it.
            Class = InitializeClass(model);
        }

        public override string TypeName => Translations.FindEntity;

        public override bool SupportsCustomProperties => false;

        public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat([this]);

        public Reference<DomainClass> Class { get; }

        private Reference<DomainClass> InitializeClass(Entities.FindEntity action)
        {
            var strategy = new ExcludedMobileClassesValidationStrategy(MobileProject);

            // The lambda reads the solution's classes each time a selection is made, so classes
            // added later are offered. The strategy built from MobileProject is handed to the
            // selector along with them.
            var classReference = new Reference<DomainClass>(new EntitySelector<DomainClass>(() => action.Solution.Classes.ToArray(), strategy).SelectEntity, action.Class);

            // Listens only to ReferencedItem changes, and does so through the weak event manager,
            // so the reference does not keep this view model alive.
            PropertyChangedEventManager.AddHandler(classReference, Class_PropertyChanged, nameof(classReference.ReferencedItem));

            return classReference;
        }

        private void Class_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _manager.SetClass(Model, Class.ReferencedItem);
        }

        protected override List<PropertyDefinition> BuildPropertiesOverride()
        {
            var properties = base.BuildPropertiesOverride();

            properties.Add(new PropertyDefinition(nameof(Class), Translations.Class, Translations.FindEntityClassDescription, "ClassIcon"));

            return properties;
        }

        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.Model_PropertyChanged(sender, e);

            // Keeps the reference in step when the model's class is changed from elsewhere, for
            // example by the manager or an undo.
            if (e.PropertyName == nameof(Model.Class))
                Class.ReferencedItem = Model.Class;
        }
    }
}
