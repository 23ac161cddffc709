/*
 * Wraps a FieldDynamic entity as a root workflow item in the mobile editor; beyond the base
 * behaviour, it only supplies a translated type name.
 */
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.FieldDynamic
{
    public class FieldDynamicViewModel : MobileRootWorkflowItemViewModel<Entities.FieldDynamic>
    {
        public FieldDynamicViewModel(MobileWorkflowEditorViewModel editor, Entities.FieldDynamic model) : base(editor, model)
        {

        }

        public override string TypeName => Translations.FieldDynamic;
    }
}
