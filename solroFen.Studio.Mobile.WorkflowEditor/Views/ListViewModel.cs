/*
 * A list step's editor view model: each setter passes the new value to IListManager, which updates
 * the Entities.List model. The model's PropertyChanged then comes back through
 * Model_PropertyChanged, which raises the matching property of this view model. The template
 * picker follows the same pattern: a user selection goes out through the manager, and it is
 * written only when it differs from the model's current template type.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.List;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Views
{
  /// <summary>
  /// A list of the entities of the bound class; choosing an entry leads on through a control edge.
  /// The entry template is picked from previews of the templates.
  /// </summary>
  public class ListViewModel : DataboundViewViewModel<Entities.List>
  {
    private readonly IListManager _manager;

    public ListViewModel(MobileWorkflowEditorViewModel editor, Entities.List model, IMobileViewManager baseManager, IListManager manager) : base(editor, model, baseManager)
    {
      _manager = manager;

      // The filter drops ListTemplateType.None, so None never appears among the template items.
      TemplateType = new EnumViewModel<ListTemplateType>(null, t => t != ListTemplateType.None, new ListTemplateTemplateSelector());
      // The selection is set before the handler below is attached, so the initial value is not
      // written back. If model.Template is null, `?.Type` is null, no item matches, and the
      // selection stays null.
      TemplateType.SelectedItem = TemplateType.Items.FirstOrDefault(i => i.Value == model.Template?.Type);
      PropertyChangedEventManager.AddHandler(TemplateType, TemplateType_SelectedItemChanged, nameof(TemplateType.SelectedItem));
    }

    public override string TypeName => Translations.List;

    public EnumViewModel<ListTemplateType> TemplateType { get; }

    public string OrderBy
    {
      get => Model.OrderBy;
      set => _manager.SetOrderBy(Model, value);
    }

    public bool EnableSearch
    {
      get => Model.Search.IsEnabled;
      set => _manager.SetSearchEnabled(Model, value);
    }

    public ListMode Mode
    {
      get => Model.Mode;
      set => _manager.SetMode(Model, value);
    }

    /// <summary>
    /// The list adds itself after the base class's output items, so edges can start from the list
    /// item.
    /// </summary>
    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat([this]);

    protected override void OnBindingChanged()
    {
      // Each binding change passes the bound item, possibly null, to the manager as the list's
      // class.
      _manager.SetClass(Model, Binding.ReferencedItem);
    }

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();
      properties.AddRange(
      [
        new PropertyDefinition(nameof(Mode), Translations.ListMode, Translations.ListModeDescription, "ListIcon", Translations.General, -80, 0),
        new PropertyDefinition(nameof(OrderBy), Translations.OrderBy, Translations.OrderByDescription, "SortIcon", Translations.General, -70, 0),
        new PropertyDefinition(nameof(EnableSearch), Translations.EnableSearch, Translations.EnableSearchDescription, "SearchIcon", Translations.Capabilities, 30, 50),
        new PropertyDefinition(nameof(TemplateType), Translations.TemplateType, Translations.TemplateTypeDescription, "ListIcon", Translations.ItemTemplate, 0, 60)
      ]);
      return properties;
    }

    private void TemplateType_SelectedItemChanged(object sender, PropertyChangedEventArgs e)
    {
      // A null selection writes nothing, and neither does re-selecting the current type. If the
      // model has no template, any selected value differs from null and is written.
      if (TemplateType.SelectedItem is { } item && item.Value != Model.Template?.Type)
        _manager.SetTemplateType(Model, item.Value);
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      switch (e.PropertyName)
      {
        // Only OrderBy and Mode are raised again, under names that match this view model's own
        // properties.
        case nameof(Model.OrderBy):
        case nameof(Model.Mode):
          RaisePropertyChanged(e.PropertyName);
          break;
      }
    }
  }
}
