/*
 * Shows a tab's Mode in the property grid. The value is read from the model and written through
 * the tab bar manager. When the model reports a Mode change, it is raised again under the view
 * model's Mode name so bindings refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;
using solroFen.Studio.Mobile.WorkflowEditor.Views;

namespace solroFen.Studio.Mobile.WorkflowEditor.Nodes
{
  /// <summary>
  /// A tab of a tab bar; it leads through a control edge to the view the tab shows.
  /// </summary>
  public class TabViewModel : MobileWorkflowItemViewModel<Tab>
  {
    private readonly ITabBarManager _manager;

    public TabViewModel(MobileWorkflowEditorViewModel editor, Tab model, TabBarViewModel tabBar, ITabBarManager manager) : base(editor, model)
    {
      _manager = manager;
    }

    public override string TypeName => Translations.Tab;

    public override bool IsEdgeTarget => false;

    public TabMode Mode
    {
      get => Model.Mode;
      // No change is raised here; the new value reaches bindings only when the model reports it to
      // Model_PropertyChanged.
      set => _manager.SetMode(Model, value);
    }

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();
      // nameof keeps the row's property name in step with Mode, so renaming the property keeps the
      // row bound.
      properties.Add(new PropertyDefinition(nameof(Mode), Translations.TabMode, Translations.TabModeDescription, "TabIcon"));
      return properties;
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      if (e.PropertyName == nameof(Model.Mode))
        RaisePropertyChanged(nameof(Mode));
    }
  }
}
