/*
 * View models of steps that carry one editable value: the code of a script, the text of a message,
 * and the input count of the logical and and or. Each follows the same pattern: the getter reads
 * the model, the setter hands the value to that step's manager, and the property raises a change
 * only when the model reports the matching property in Model_PropertyChanged. Each also appends
 * the step itself to its output items.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Actions
{
  /// <summary>
  /// A step that runs a script.
  /// </summary>
  public class ScriptViewModel : MobileRootWorkflowItemViewModel<Script>
  {
    private readonly IScriptManager _manager;

    /// <summary>
    /// The manager is the only path by which this view model changes the script.
    /// </summary>
    public ScriptViewModel(MobileWorkflowEditorViewModel editor, Script model, IScriptManager manager) : base(editor, model)
    {
      _manager = manager;
    }

    public override string TypeName => Translations.Script;

    public string Code
    {
      get => Model.Code;
      // Nothing is stored in the view model; the model stays the one holder of the code.
      set => _manager.SetCode(Model, value);
    }

    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat([this]);

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();
      // IsVertical is set only on the Code property among these steps.
      properties.Add(new PropertyDefinition(nameof(Code), Translations.Code, Translations.CodeDescription, "CodeIcon") { IsVertical = true });
      return properties;
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      // Without this relay, a code change made through the manager would not reach the editor
      // showing Code.
      if (e.PropertyName == nameof(Model.Code))
        RaisePropertyChanged(nameof(Code));
    }
  }

  /// <summary>
  /// A step that shows a message to the user.
  /// </summary>
  public class ShowMessageViewModel : MobileRootWorkflowItemViewModel<ShowMessage>
  {
    private readonly IShowMessageManager _manager;

    public ShowMessageViewModel(MobileWorkflowEditorViewModel editor, ShowMessage model, IShowMessageManager manager) : base(editor, model)
    {
      _manager = manager;
    }

    public override string TypeName => Translations.ShowMessage;

    public string Message
    {
      get => Model.Message;
      // Goes through the manager in the same way as Code.
      set => _manager.SetMessage(Model, value);
    }

    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat([this]);

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();
      properties.Add(new PropertyDefinition(nameof(Message), Translations.Message, Translations.MessageDescription, "MessageIcon"));
      return properties;
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      if (e.PropertyName == nameof(Model.Message))
        RaisePropertyChanged(nameof(Message));
    }
  }

  /// <summary>
  /// Logical and over a number of boolean inputs.
  /// </summary>
  public class AndViewModel : MobileRootWorkflowItemViewModel<And>
  {
    private readonly IAndManager _manager;

    public AndViewModel(MobileWorkflowEditorViewModel editor, And model, IAndManager manager) : base(editor, model)
    {
      _manager = manager;
    }

    /// <summary>
    /// The And and Or view models are the same apart from the model and manager types, the name and
    /// the icon.
    /// </summary>
    public override string TypeName => Translations.AndAction;

    public int NumberOfInputs
    {
      get => Model.NumberOfInputs;
      // The property grid offers no value below two because of MinValue; a value set from code is
      // passed to the manager as it is.
      set => _manager.SetNumberOfInputs(Model, value);
    }

    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat([this]);

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();
      properties.Add(new PropertyDefinition(nameof(NumberOfInputs), Translations.NumberOfInputs, Translations.NumberOfInputsDescription, "AndIcon") { MinValue = 2 });
      return properties;
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      // Relays a count change from the model, such as one made through the manager, to the grid.
      if (e.PropertyName == nameof(Model.NumberOfInputs))
        RaisePropertyChanged(nameof(NumberOfInputs));
    }
  }

  /// <summary>
  /// Logical or over a number of boolean inputs.
  /// </summary>
  public class OrViewModel : MobileRootWorkflowItemViewModel<Or>
  {
    private readonly IOrManager _manager;

    public OrViewModel(MobileWorkflowEditorViewModel editor, Or model, IOrManager manager) : base(editor, model)
    {
      _manager = manager;
    }

    public override string TypeName => Translations.OrAction;

    public int NumberOfInputs
    {
      get => Model.NumberOfInputs;
      // As in AndViewModel, only the manager writes the count.
      set => _manager.SetNumberOfInputs(Model, value);
    }

    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat([this]);

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
      var properties = base.BuildPropertiesOverride();
      // Uses the same minimum of two inputs as AndViewModel; only the icon differs.
      properties.Add(new PropertyDefinition(nameof(NumberOfInputs), Translations.NumberOfInputs, Translations.NumberOfInputsDescription, "OrIcon") { MinValue = 2 });
      return properties;
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      // Relays count changes from the model in the same way as for And.
      if (e.PropertyName == nameof(Model.NumberOfInputs))
        RaisePropertyChanged(nameof(NumberOfInputs));
    }
  }
}
