/*
 * View models for the branching steps. The editable base sends every change to the case list
 * through the case manager. The context menu offers a new case, and the Cases list property
 * reorders, adds and removes cases by calling the manager on the model; the model's own change
 * then updates the inherited Cases. If has no such editing. The attribute switch keeps two
 * references and its model in step both ways: a user pick reaches the model through its manager, a
 * model change is written back into the reference, and an equality check ends the round trip.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Switch
{
    /// <summary>
    /// Base of the switch steps whose cases the user adds: the context menu offers a new case.
    /// </summary>
    public abstract class EditableSwitchActionViewModel<T> : SwitchActionViewModel<T> where T : SwitchAction
    {
        /// <summary>
        /// Kept for creating, moving and deleting the cases of this step.
        /// </summary>
        private readonly ICaseManager _caseManager;

        protected EditableSwitchActionViewModel(MobileWorkflowEditorViewModel editor, T model, ICaseManager caseManager) : base(editor, model)
        {
            _caseManager = caseManager;
        }

        /// <summary>
        /// The manager adds the case to the model, whose change creates its view model.
        /// </summary>
        internal CaseViewModel CreateCase()
        {
            var created = _caseManager.CreateCase(Model);
            // Looks the new case up by its model; gives null if Cases holds no view model for it
            // yet.
            return Cases.FirstOrDefault(c => c.Model == created);
        }

        protected override List<MenuDefinition> BuildContextMenuInternal()
        {
            var menus = base.BuildContextMenuInternal();
            menus.Add(new MenuDefinition("WorkflowEditor.AddNewCase", Translations.AddCaseAccessText, commandId: MobileConstants.Commands.CreateCase, icon: "CaseIcon", group: "0_General"));
            return menus;
        }

        protected override List<PropertyDefinition> BuildPropertiesOverride()
        {
            var properties = base.BuildPropertiesOverride();
            // The list editor reorders through MoveCase, adds through CreateCase and removes
            // through RemoveCase, so each edit goes to the manager and not into Cases directly.
            properties.Add(new ListPropertyDefinition(nameof(Cases), Translations.Cases, Translations.CasesDescription, MoveCase, () => CreateCase(), RemoveCase, "CaseIcon"));
            return properties;
        }

        private void MoveCase(int oldIndex, int newIndex)
        {
            // Both indexes go to the manager unchanged.
            _caseManager.MoveCase(Model, oldIndex, newIndex);
        }

        private void RemoveCase(object item)
        {
            // Items that are not case view models are ignored.
            if (item is CaseViewModel caseViewModel)
                _caseManager.DeleteCase(caseViewModel.Model);
        }
    }

    /// <summary>
    /// If step: a boolean condition and its fixed true and false cases.
    /// </summary>
    public class IfViewModel : SwitchActionViewModel<If>
    {
        public IfViewModel(MobileWorkflowEditorViewModel editor, If model) : base(editor, model)
        {
        }

        public override string TypeName => Translations.If;
    }

    /// <summary>
    /// Switch step over the value of its input.
    /// </summary>
    public class SwitchViewModel : EditableSwitchActionViewModel<Entities.Switch>
    {
        public SwitchViewModel(MobileWorkflowEditorViewModel editor, Entities.Switch model, ICaseManager caseManager) : base(editor, model, caseManager)
        {
        }

        public override string TypeName => Translations.Switch;
    }

    /// <summary>
    /// Switch step over a value given with the step.
    /// </summary>
    public class SwitchOnValueActionViewModel : EditableSwitchActionViewModel<SwitchOnValueAction>
    {
        public SwitchOnValueActionViewModel(MobileWorkflowEditorViewModel editor, SwitchOnValueAction model, ICaseManager caseManager) : base(editor, model, caseManager)
        {
        }

        public override string TypeName => Translations.Switch;
    }

    /// <summary>
    /// Switch step over an attribute of an entity of the chosen class.
    /// </summary>
    public class SwitchOnAttributeActionViewModel : EditableSwitchActionViewModel<SwitchOnAttributeAction>
    {
        private readonly ISwitchOnAttributeActionManager _manager;

        public SwitchOnAttributeActionViewModel(MobileWorkflowEditorViewModel editor, SwitchOnAttributeAction model, ICaseManager caseManager, ISwitchOnAttributeActionManager manager) : base(editor, model, caseManager)
        {
            _manager = manager;

            // The class list is passed as a function, so it is read when the selector calls it and
            // not here, and the choices are checked by the validation strategy for this mobile
            // project; the reference starts at the model's class.
            Class = new Reference<DomainClass>(new EntitySelector<DomainClass>(() => model.Solution.Classes.ToArray(), new ExcludedMobileClassesValidationStrategy(MobileProject)).SelectEntity, model.Class);
            // Only changes of ReferencedItem reach the handler, and PropertyChangedEventManager
            // keeps the subscription weak, so the reference does not hold this view model alive.
            PropertyChangedEventManager.AddHandler(Class, Class_ReferencedItemChanged, nameof(Class.ReferencedItem));

            // The attribute list reads Model.Class each time it is asked, so after a class change
            // it offers that class's attributes, and an empty list while no class is set; all
            // attribute types are allowed.
            Attribute = new Reference<ComplexAttribute>(new AttributeSelector(() => Model.Class?.Attributes ?? [], AttributeType.All, new ExcludedMobileAttributesValidationStrategy(MobileProject)).SelectComplexAttribute, model.Attribute);
            PropertyChangedEventManager.AddHandler(Attribute, Attribute_ReferencedItemChanged, nameof(Attribute.ReferencedItem));
        }

        public override string TypeName => Translations.SwitchOnAttribute;

        public Reference<DomainClass> Class { get; }

        public Reference<ComplexAttribute> Attribute { get; }

        protected override List<PropertyDefinition> BuildPropertiesOverride()
        {
            var properties = base.BuildPropertiesOverride();
            properties.Add(new PropertyDefinition(nameof(Class), Translations.Class, Translations.SwitchClassDescription, "ClassIcon", Translations.General, -90, 0));
            properties.Add(new PropertyDefinition(nameof(Attribute), Translations.Attribute, Translations.SwitchAttributeDescription, "AttributeIcon", Translations.General, -80, 0));
            return properties;
        }

        private void Class_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // The check ends the round trip: when Model_PropertyChanged copies a new model class
            // into the reference, this handler runs again, finds both equal and makes no second
            // manager call.
            if (Class.ReferencedItem != Model.Class)
                _manager.SetClass(Model, Class.ReferencedItem);
        }

        private void Attribute_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // Same guard as for the class, here for the attribute.
            if (Attribute.ReferencedItem != Model.Attribute)
                _manager.SetAttribute(Model, Attribute.ReferencedItem);
        }

        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.Model_PropertyChanged(sender, e);

            // Model changes made elsewhere, such as through the manager, are copied into the
            // references so the property grid shows them.
            if (e.PropertyName == nameof(Model.Class))
                Class.ReferencedItem = Model.Class;
            else if (e.PropertyName == nameof(Model.Attribute))
                Attribute.ReferencedItem = Model.Attribute;
        }
    }
}
