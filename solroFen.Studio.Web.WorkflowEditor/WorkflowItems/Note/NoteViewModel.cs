/*
 * Shows a canvas note's text in the property grid and hands edits of it to INoteManager. The view
 * model keeps no text of its own: Text always reads the model, and its change is raised only when
 * the model reports one.
 */
using System.Collections.Generic;
using System.ComponentModel;
using solroFen.Studio.Core.Contract.Managers;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Note;

/// <summary>
/// View model of a note on the canvas. Its text is changed through the note manager.
/// </summary>
public class NoteViewModel : WorkflowItemViewModel<Core.Entities.Workflow.Note>
{
    private readonly INoteManager _manager;

    public NoteViewModel(WebWorkflowEditorViewModel editor, Core.Entities.Workflow.Note model, INoteManager manager)
        : base(editor, model)
    {
        _manager = manager;
    }

    public override string TypeName => Translations.Note;

    public override bool IsEdgeSource => false;

    public override bool IsEdgeTarget => false;

    public string Text
    {
        get => Model.Text;
        set => _manager.SetText(Model, value);
    }

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
        var properties = base.BuildPropertiesOverride();
        // The note text is the only entry added to the base entries, and it goes under General.
        properties.Add(new PropertyDefinition(nameof(Text), Translations.Note, Translations.NoteDescription, "MessageIcon", Translations.General));
        return properties;
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        base.Model_PropertyChanged(sender, e);

        // Any other model change is left to the base handler.
        if (e.PropertyName == nameof(Core.Entities.Workflow.Note.Text))
        {
            RaisePropertyChanged(nameof(Text));
        }
    }
}
