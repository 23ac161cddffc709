using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace solroFen.Studio.Mobile.WorkflowEditor.Base
{
  /// <summary>
  /// Base of the views bound to a domain class. <see cref="Binding"/> picks the class; the derived
  /// view writes the pick through its own manager in <see cref="OnBindingChanged"/>.
  /// </summary>
  public abstract class DataboundViewViewModel<T> : MobileViewViewModel<T> where T : DataboundView
  {
    public DataboundViewViewModel(MobileWorkflowEditorViewModel editor, T model, IMobileViewManager manager) : base(editor, model, manager)
    {
      Binding = InitializeBinding(model);
    }

    public Reference<DomainClass> Binding { get; }

    private Reference<DomainClass> InitializeBinding(T view)
    {
      // The picker offers the classes of the solution that the project does not exclude.
      var strategy = new ExcludedMobileClassesValidationStrategy(MobileProject);
      var reference = new Reference<DomainClass>(new EntitySelector<DomainClass>(() => view.Solution.Classes.ToArray(), strategy).SelectEntity, view.Binding);

      // Only ReferencedItem is listened to, so other changes of the reference do not reach the
      // model.
      PropertyChangedEventManager.AddHandler(reference, Binding_ReferencedItemChanged, nameof(reference.ReferencedItem));

      return reference;
    }

    /// <summary>
    /// Writes the picked class to the model through the view's manager.
    /// </summary>
    protected abstract void OnBindingChanged();

    private void Binding_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
    {
      // Setting the same class again from the model changes nothing, so this does not loop.
      if (Binding.ReferencedItem != Model.Binding)
      {
        OnBindingChanged();
      }
    }

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();

      properties.Add(new PropertyDefinition(nameof(Binding), Translations.Binding, Translations.BindingDescription, "ClassIcon", Translations.General, -90, 0)
      {
        IsExclusive = true
      });

      return properties;
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      if (e.PropertyName == nameof(Model.Binding))
      {
        Binding.ReferencedItem = Model.Binding;
      }
    }
  }
}
