/*
 * Shows a canvas note whose Text is read from the model and written through the note manager. A
 * Text change reported by the model is raised again as the view model's Text so the editor
 * refreshes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using solroFen.Studio.Core.Contract.Managers;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor
{
    /// <summary>
    /// A note on the canvas: a text that takes no part in the flow.
    /// </summary>
    public class NoteViewModel : WorkflowItemViewModel<Note>
    {
        private readonly INoteManager _manager;

        public NoteViewModel(MobileWorkflowEditorViewModel editor, Note model, INoteManager manager) : base(editor, model)
        {
            _manager = manager;
        }

        public override string TypeName => Translations.Note;

        /// <summary>
        /// Both edge flags are overridden to false here, while the cell, page and tab items
        /// override only IsEdgeTarget.
        /// </summary>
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
            // nameof(Text) ties the row to the Text property, so renaming the property keeps the
            // row bound.
            properties.Add(new PropertyDefinition(nameof(Text), Translations.Text, Translations.NoteDescription, "MessageIcon") { IsVertical = true });
            return properties;
        }

        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.Model_PropertyChanged(sender, e);

            if (e.PropertyName == nameof(Model.Text))
                RaisePropertyChanged(nameof(Text));
        }
    }
}
