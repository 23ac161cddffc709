/*
 * Wraps one string part of a format-text action as a child item that cannot be renamed,
 * translated, or joined by edges. Its InlineValue is read from the model but written through the
 * manager. The change then returns as a model property change, which raises the view-model
 * notifications and asks the owning FormatTextViewModel to rebuild its preview.
 */
using System.Collections.Generic;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.FormatText
{
    public class FormatStringViewModel : MobileWorkflowItemViewModel<FormatString>
    {
        private readonly IFormatTextManager _manager;

        public FormatStringViewModel(MobileWorkflowEditorViewModel editor, Entities.FormatString model, FormatTextViewModel action, IFormatTextManager manager)
            : base(editor, model)
        {
            _manager = manager;

            FormatText = action;
        }

        public FormatTextViewModel FormatText { get; }

        public override string Icon => "LabelIcon";

        public override string TypeName => Translations.String;

        public override bool CanBeTranslated => false;

        public override bool CanBeRenamed => false;

        public override bool IsEdgeSource => false;

        public override bool IsEdgeTarget => false;

        /// <summary>
        /// For example, "abc" makes the part static, while null or "" does not; a non-static part
        /// is previewed by its first input's name in braces.
        /// </summary>
        public bool IsStatic => !string.IsNullOrEmpty(InlineValue);

        public string InlineValue
        {
            get => Model.InlineValue;
            // The setter raises no notification itself; Model_PropertyChanged does this once the
            // manager has changed the model.
            set => _manager.SetValue(Model, value);
        }

        protected override List<PropertyDefinition> BuildPropertiesOverride()
        {
            var properties = base.BuildPropertiesOverride();

            properties.AddRange(new[]
            {
                new PropertyDefinition(nameof(InlineValue), Translations.InlineValue, Translations.InlineValueDescription, "PropertiesIcon")
            });

            return properties;
        }

        protected override void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.Model_PropertyChanged(sender, e);

            switch (e.PropertyName)
            {
                case nameof(Model.Name):
                    RaisePropertyChanged(nameof(Name));
                    break;
                case nameof(Model.InlineValue):
                    RaisePropertyChanged(nameof(InlineValue));
                    RaisePropertyChanged(nameof(IsStatic));
                    // The parent's preview text depends on both InlineValue and IsStatic, so it is
                    // rebuilt here.
                    FormatText.BuildPreview();
                    break;
            }
        }

        public override string ToString()
        {
            // Returns "" instead of null; PreviewString uses this text when the part is static.
            return InlineValue ?? string.Empty;
        }
    }
}
