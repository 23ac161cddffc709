/*
 * View models of the steps that create or edit an entity of a chosen class, and of the setters
 * that give that entity's attributes their values. The base class keeps the class as a Reference
 * synced in both directions with the model, and holds one SetterViewModel per setter in the
 * model's list. Every edit, whether a class pick, adding, moving or removing setters, or typing a
 * value, goes through the manager, and the view models only follow the model's change events. The
 * two concrete steps differ only in their display name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Actions
{
  /// <summary>
  /// Base of the steps that create or edit an entity of the chosen class; each setter gives one
  /// attribute a value.
  /// </summary>
  public abstract class AttributeValueActionViewModel<T> : MobileRootWorkflowItemViewModel<T> where T : AttributeValueAction
  {
    private readonly IAttributeValueActionManager _manager;

    protected AttributeValueActionViewModel(MobileWorkflowEditorViewModel editor, T model, IAttributeValueActionManager manager) : base(editor, model)
    {
      _manager = manager;

      Class = new Reference<DomainClass>(new EntitySelector<DomainClass>(() => model.Solution.Classes.ToArray(), new ExcludedMobileClassesValidationStrategy(MobileProject)).SelectEntity, model.Class);
      PropertyChangedEventManager.AddHandler(Class, Class_ReferencedItemChanged, nameof(Class.ReferencedItem));

      // ResetPorts runs after every change to the setter list, so the step's ports are rebuilt to
      // match its setters.
      Setters = new ChildViewModelCollection<Setter, SetterViewModel>(editor, this, model.Setters, ResetPorts);
    }

    public Reference<DomainClass> Class { get; }

    public ChildViewModelCollection<Setter, SetterViewModel> Setters { get; }

    /// <summary>
    /// Setters also count as items of the step, listed after those of the base.
    /// </summary>
    public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(Setters);

    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat([this]);

    /// <summary>
    /// Offers the attributes of the chosen class and adds one setter per picked attribute.
    /// </summary>
    internal void CreateAndSelectSetters()
    {
      // The selector lists the attributes of the current class, or none when no class is set, so
      // without a class nothing can be picked.
      var result = new AttributeSelector(() => Model.Class?.Attributes ?? [], AttributeType.All, new ExcludedMobileAttributesValidationStrategy(MobileProject), true).SelectComplexAttribute();
      // Each picked ComplexAttribute contributes its first attribute if that is a DomainAttribute;
      // picks with no attributes, or whose first one is of another type, are dropped. Three picks
      // where one has an empty list give two attributes.
      var attributes = result.Result.OfType<ComplexAttribute>().Select(a => a.Attributes.FirstOrDefault()).OfType<DomainAttribute>().ToArray();
      // An empty pick ends here, so the manager is never called with an empty array.
      if (attributes.Length == 0)
        return;

      var created = _manager.CreateSetters(Model, attributes);
      // Selects the view models whose models are among those the manager returns; these exist only
      // if the Setters collection has already added them from the model's list change.
      Editor.SelectRange(Setters.Where(s => created.Contains(s.Model)));
    }

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();
      properties.Add(new PropertyDefinition(nameof(Class), Translations.Class, Translations.CreateEntityClassDescription, "ClassIcon", Translations.General, -90, 0));
      // The list editor's move, add and remove actions are wired to MoveSetter,
      // CreateAndSelectSetters and RemoveSetter.
      properties.Add(new ListPropertyDefinition(nameof(Setters), Translations.Setters, Translations.SettersDescription, MoveSetter, CreateAndSelectSetters, RemoveSetter, "EditAttributeIcon"));
      return properties;
    }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
      var menus = base.BuildContextMenuInternal();
      menus.Add(new MenuDefinition("WorkflowEditor.AddNewSetter", Translations.AddSetterAccessText, commandId: MobileConstants.Commands.CreateSetter, icon: "EditAttributeIcon", group: "0_General"));
      return menus;
    }

    private void MoveSetter(int oldIndex, int newIndex)
    {
      _manager.MoveSetter(Model, oldIndex, newIndex);
    }

    private void RemoveSetter(object item)
    {
      // Items that are not setter view models are ignored.
      if (item is SetterViewModel setter)
        _manager.DeleteSetter(setter.Model);
    }

    private void Class_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
    {
      // Skips the manager when the reference already holds the model's class, which is the case
      // right after Model_PropertyChanged has set it.
      if (Class.ReferencedItem != Model.Class)
        _manager.SetClass(Model, Class.ReferencedItem);
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      if (e.PropertyName == nameof(Model.Class))
        Class.ReferencedItem = Model.Class;
    }
  }

  public class CreateEntityViewModel : AttributeValueActionViewModel<CreateEntity>
  {
    public CreateEntityViewModel(MobileWorkflowEditorViewModel editor, CreateEntity model, IAttributeValueActionManager manager) : base(editor, model, manager)
    {
    }

    public override string TypeName => Translations.CreateEntity;
  }

  public class EditEntityViewModel : AttributeValueActionViewModel<EditEntity>
  {
    public EditEntityViewModel(MobileWorkflowEditorViewModel editor, EditEntity model, IAttributeValueActionManager manager) : base(editor, model, manager)
    {
    }

    public override string TypeName => Translations.EditEntity;
  }

  /// <summary>
  /// A setter of a create or edit step: the attribute and the value it is given, inline or through
  /// its data input.
  /// </summary>
  public class SetterViewModel : MobileWorkflowItemViewModel<Setter>
  {
    private readonly IAttributeValueActionManager _manager;

    public SetterViewModel(MobileWorkflowEditorViewModel editor, Setter model, IWorkflowItemViewModel action, IAttributeValueActionManager manager) : base(editor, model)
    {
      _manager = manager;
    }

    public override string TypeName => Translations.Setter;

    /// <summary>
    /// A setter cannot be renamed and is neither the source nor the target of an edge.
    /// </summary>
    public override bool CanBeRenamed => false;

    public override bool IsEdgeSource => false;

    public override bool IsEdgeTarget => false;

    public string InlineValue
    {
      get => Model.InlineValue;
      // The value goes to the manager; the property reports a change only when the model then
      // raises InlineValue, relayed by Model_PropertyChanged.
      set => _manager.SetValue(Model, value);
    }

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();
      properties.Add(new PropertyDefinition(nameof(InlineValue), Translations.InlineValue, Translations.InlineValueDescription, "PropertiesIcon"));
      return properties;
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      if (e.PropertyName == nameof(Model.InlineValue))
        RaisePropertyChanged(nameof(InlineValue));
    }
  }
}
