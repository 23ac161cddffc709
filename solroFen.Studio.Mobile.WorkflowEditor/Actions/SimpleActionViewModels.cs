/*
 * Steps whose view models add nothing to their model beyond a display name. Each concrete class
 * fixes the model type and its name, and the shared base appends the step itself to its output
 * items, after those of the base.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Actions
{
  /// <summary>
  /// Base of the steps that have nothing to set beyond their name and ports; the flow continues
  /// from the step itself.
  /// </summary>
  public abstract class SimpleActionViewModel<T> : MobileRootWorkflowItemViewModel<T> where T : MobileAction
  {
    protected SimpleActionViewModel(MobileWorkflowEditorViewModel editor, T model) : base(editor, model)
    {
    }

    /// <summary>
    /// The step is appended after the base's output items, so it always comes last in that
    /// sequence.
    /// </summary>
    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat([this]);
  }

  /// <summary>
  /// A further step of this kind needs only a class like these: a constructor passing editor and
  /// model on, and a TypeName override.
  /// </summary>
  public class AccessEntityViewModel : SimpleActionViewModel<AccessEntity>
  {
    public AccessEntityViewModel(MobileWorkflowEditorViewModel editor, AccessEntity model) : base(editor, model)
    {
    }

    /// <summary>
    /// The name shown for the step is read from Translations, not stored on the model.
    /// </summary>
    public override string TypeName => Translations.AccessEntity;
  }

  public class AddFileViewModel : SimpleActionViewModel<AddFile>
  {
    public AddFileViewModel(MobileWorkflowEditorViewModel editor, AddFile model) : base(editor, model)
    {
    }

    public override string TypeName => Translations.AddFile;
  }

  public class ContainsItemViewModel : SimpleActionViewModel<ContainsItem>
  {
    public ContainsItemViewModel(MobileWorkflowEditorViewModel editor, ContainsItem model) : base(editor, model)
    {
    }

    public override string TypeName => Translations.ContainsItemAction;
  }

  public class GreaterViewModel : SimpleActionViewModel<Greater>
  {
    public GreaterViewModel(MobileWorkflowEditorViewModel editor, Greater model) : base(editor, model)
    {
    }

    public override string TypeName => Translations.GreaterAction;
  }

  public class LessViewModel : SimpleActionViewModel<Less>
  {
    public LessViewModel(MobileWorkflowEditorViewModel editor, Less model) : base(editor, model)
    {
    }

    public override string TypeName => Translations.LessAction;
  }

  public class NegateViewModel : SimpleActionViewModel<Negate>
  {
    public NegateViewModel(MobileWorkflowEditorViewModel editor, Negate model) : base(editor, model)
    {
    }

    public override string TypeName => Translations.NegateAction;
  }

  public class ScanCodeViewModel : SimpleActionViewModel<ScanCode>
  {
    public ScanCodeViewModel(MobileWorkflowEditorViewModel editor, ScanCode model) : base(editor, model)
    {
    }

    public override string TypeName => Translations.ScanCode;
  }

  public class SyncDatabaseViewModel : SimpleActionViewModel<SyncDatabase>
  {
    public SyncDatabaseViewModel(MobileWorkflowEditorViewModel editor, SyncDatabase model) : base(editor, model)
    {
    }

    /// <summary>
    /// Like the other simple steps, this one is built from the editor and its model alone, with no
    /// manager.
    /// </summary>
    public override string TypeName => Translations.SyncDatabase;
  }
}
