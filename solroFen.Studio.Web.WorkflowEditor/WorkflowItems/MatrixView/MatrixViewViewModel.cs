using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.MatrixView;

/// <summary>
/// View model for a <see cref="MatrixView" /> workflow item.
/// </summary>
public class MatrixViewViewModel : WebWorkflowItemViewModel<Entities.MatrixView>
{

    /// <summary>
    /// Initializes a new instance of the <see cref="MatrixViewViewModel" /> class.
    /// </summary>
    /// <param name="editor">The parent editor view model.</param>
    /// <param name="model">The matrix view model.</param>
    public MatrixViewViewModel(WebWorkflowEditorViewModel editor, Entities.MatrixView model)
        : base(editor, model)
    {
    }

    /// <inheritdoc />
    public override string TypeName => Translations.MatrixView;

    /// <inheritdoc />
    public override bool IsEdgeSource => false;
}
