using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.RecurrenceView;

/// <summary>
/// View model for a <see cref="RecurrenceView" /> workflow item.
/// </summary>
public class RecurrenceViewViewModel : WebWorkflowItemViewModel<Entities.RecurrenceView>
{

    /// <summary>
    /// Initializes a new instance of the <see cref="RecurrenceViewViewModel" /> class.
    /// </summary>
    /// <param name="editor">The parent editor view model.</param>
    /// <param name="model">The recurrence view model.</param>
    public RecurrenceViewViewModel(WebWorkflowEditorViewModel editor, Entities.RecurrenceView model)
        : base(editor, model)
    {
    }

    /// <inheritdoc />
    public override string TypeName => Translations.RecurrenceView;

    /// <inheritdoc />
    public override bool IsEdgeSource => false;
}
