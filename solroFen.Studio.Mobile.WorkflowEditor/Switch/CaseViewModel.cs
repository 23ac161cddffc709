using System.Collections.Generic;
using System.ComponentModel;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Switch
{
    /// <summary>
    /// A case of a switch step; the flow continues from it through a control edge when the switched
    /// value equals <see cref="Value"/>.
    /// </summary>
    public class CaseViewModel : MobileWorkflowItemViewModel<Case>
    {
        private readonly ICaseManager _manager;

        public CaseViewModel(MobileWorkflowEditorViewModel editor, Case model, ISwitchActionViewModel switchAction, ICaseManager manager) : base(editor, model)
        {
            _manager = manager;
            SwitchAction = switchAction;
        }

        public ISwitchActionViewModel SwitchAction { get; }

        public override string TypeName => Translations.Case;

        /// <summary>
        /// The name of a case follows its value.
        /// </summary>
        public override bool CanBeRenamed => false;

        public override bool IsEdgeTarget => false;

        public string Value
        {
            get => Model.Value;
            set => _manager.SetValue(Model, value);
        }

        protected override List<PropertyDefinition> BuildPropertiesOverride()
        {
            var properties = base.BuildPropertiesOverride();

            // The default case has no value of its own.
            if (!Model.IsDefault)
            {
                properties.Add(new PropertyDefinition(nameof(Value), Translations.Value, Translations.SwitchValueDescription, "PropertiesIcon"));
            }

            return properties;
        }

        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.Model_PropertyChanged(sender, e);

            if (e.PropertyName == nameof(Model.Value))
                RaisePropertyChanged(nameof(Value));
        }
    }
}
