using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Form;

/// <summary>
/// The event a field raises when its value changes; it leads on through a control edge.
/// </summary>
public class ChangedEventViewModel : MobileWorkflowItemViewModel<ChangedEvent>
{
    public ChangedEventViewModel(MobileWorkflowEditorViewModel editor, ChangedEvent model, FieldViewModel field) : base(editor, model)
    {
        Field = field;
    }

    public FieldViewModel Field { get; }
    public override string TypeName => Translations.ChangedEvent;
    public override bool CanBeRenamed => false;
    public override bool CanBeDeleted => false;
    public override bool IsEdgeTarget => false;
}

/// <summary>
/// The event of a field whose value is calculated; it leads on through a control edge to the
/// flow that calculates it.
/// </summary>
public class DynamicEventViewModel : MobileWorkflowItemViewModel<DynamicEvent>
{
    public DynamicEventViewModel(MobileWorkflowEditorViewModel editor, DynamicEvent model, FieldViewModel field) : base(editor, model)
    {
        Field = field;
    }

    public FieldViewModel Field { get; }
    public override string TypeName => Translations.DynamicEvent;
    public override bool CanBeRenamed => false;
    public override bool CanBeDeleted => false;
    public override bool IsEdgeTarget => false;
}
