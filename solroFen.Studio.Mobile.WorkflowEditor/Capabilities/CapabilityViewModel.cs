using solroFen.Studio.Core.Entities;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Capabilities
{
  /// <summary>
  /// An enabled capability of a view (scanning, an entry list or object creation). It is a child of
  /// the view and leads on through a control edge to the step that handles it.
  /// </summary>
  public class CapabilityViewModel : MobileWorkflowItemViewModel<Capability>
  {
    public CapabilityViewModel(MobileWorkflowEditorViewModel editor, Capability model, FontAwesomeIcon icon) : base(editor, model)
    {
      FontIcon = icon;
      Initialize();
    }

    /// <summary>
    /// The symbol shown for the capability.
    /// </summary>
    public FontAwesomeIcon FontIcon { get; }

    public override string TypeName => Translations.Capability;

    public override bool CanBeRenamed => false;

    /// <summary>
    /// A capability is switched off at its view, not deleted.
    /// </summary>
    public override bool CanBeDeleted => false;

    public override bool IsEdgeTarget => false;
  }
}
