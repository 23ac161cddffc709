/*
 * A workflow step that reads an attribute of an entity, with the class and the attribute each held
 * as a Reference that the property grid edits. Both references stay in step with the model in both
 * directions. A picked item goes through the manager, which changes the model, and the model's
 * change event then sets the reference again. The equality checks in the two handlers stop that
 * round trip from calling the manager a second time.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Actions
{
  /// <summary>
  /// A step that reads an attribute of an entity of the chosen class.
  /// </summary>
  public class AccessAttributeViewModel : MobileRootWorkflowItemViewModel<AccessAttribute>
  {
    private readonly IAccessAttributeManager _manager;

    public AccessAttributeViewModel(MobileWorkflowEditorViewModel editor, AccessAttribute model, IAccessAttributeManager manager) : base(editor, model)
    {
      _manager = manager;

      Class = new Reference<DomainClass>(new EntitySelector<DomainClass>(() => model.Solution.Classes.ToArray(), new ExcludedMobileClassesValidationStrategy(MobileProject)).SelectEntity, model.Class);
      // Listens only to ReferencedItem, through the weak PropertyChangedEventManager, so the
      // reference does not keep this view model alive.
      PropertyChangedEventManager.AddHandler(Class, Class_ReferencedItemChanged, nameof(Class.ReferencedItem));

      // The attribute list is read from Model.Class each time the selector runs, so it follows the
      // class chosen at that moment; with no class set it offers nothing.
      Attribute = new Reference<ComplexAttribute>(new AttributeSelector(() => Model.Class?.Attributes ?? [], AttributeType.All, new ExcludedMobileAttributesValidationStrategy(MobileProject)).SelectComplexAttribute, model.Attribute);
      PropertyChangedEventManager.AddHandler(Attribute, Attribute_ReferencedItemChanged, nameof(Attribute.ReferencedItem));
    }

    public override string TypeName => Translations.AccessAttribute;

    public Reference<DomainClass> Class { get; }

    public Reference<ComplexAttribute> Attribute { get; }

    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat([this]);

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();
      properties.Add(new PropertyDefinition(nameof(Class), Translations.Class, Translations.AccessAttributeClassDescription, "ClassIcon", Translations.General, -90, 0));
      properties.Add(new PropertyDefinition(nameof(Attribute), Translations.Attribute, Translations.AccessAttributeAttributeDescription, "AttributeIcon", Translations.General, -80, 0));
      return properties;
    }

    private void Class_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
    {
      // Without this check, a class that Model_PropertyChanged has just copied into the reference
      // would be sent back to the manager as a new change.
      if (Class.ReferencedItem != Model.Class)
        _manager.SetClass(Model, Class.ReferencedItem);
    }

    private void Attribute_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
    {
      if (Attribute.ReferencedItem != Model.Attribute)
        _manager.SetAttribute(Model, Attribute.ReferencedItem);
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      // Mirrors model changes, including ones not made through this view model, into the
      // references the grid shows.
      if (e.PropertyName == nameof(Model.Class))
        Class.ReferencedItem = Model.Class;
      else if (e.PropertyName == nameof(Model.Attribute))
        Attribute.ReferencedItem = Model.Attribute;
    }
  }
}
